/*
 * Minimal COM interop declarations for reading a document's body element and getting or setting an
 * element's inner text. ComImport with a Guid and TypeIdentifier makes each a type-equivalent
 * local interface. Each property is reached through its DispId.
 */
namespace mshtml
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    [ComImport, Guid("332C4425-26CB-11D0-B483-00C04FD90119"), TypeIdentifier]
    public interface IHTMLDocument2 : IHTMLDocument
    {

        [DispId(0x3ec)]
        IHTMLElement body { [return: MarshalAs(UnmanagedType.Interface)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x3ec)] get; }

    }

    [ComImport, Guid("3050F1FF-98B5-11CF-BB82-00AA00BDCE0B"), TypeIdentifier]
    public interface IHTMLElement
    {
        [DispId(-2147417085)]
        string innerText { [return: MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-2147417085)] get; [param: In, MarshalAs(UnmanagedType.BStr)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-2147417085)] set; }
    }
}
