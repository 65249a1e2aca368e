// Stand-in for the WinRT plumbing that Windows' Bluetooth/Radio API brings (Windows.Foundation.TypedEventHandler,
// Windows.Storage.Streams.IBuffer and its ToArray extension), for the Bluetooth radio these machines lack.
// Holds only what 002's two files touch.
using Windows.Storage.Streams;

namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);
}

namespace Windows.Storage.Streams
{
    public interface IBuffer
    {
        uint Length { get; }
    }

    internal sealed class ArrayBuffer : IBuffer
    {
        internal readonly byte[] Bytes;

        internal ArrayBuffer(byte[] bytes)
        {
            Bytes = (byte[])bytes.Clone();
        }

        public uint Length
        {
            get { return (uint)Bytes.Length; }
        }
    }
}

namespace System.Runtime.InteropServices.WindowsRuntime
{
    public static class WindowsRuntimeBufferExtensions
    {
        public static byte[] ToArray(this IBuffer source)
        {
            return (byte[])((ArrayBuffer)source).Bytes.Clone();
        }
    }
}
