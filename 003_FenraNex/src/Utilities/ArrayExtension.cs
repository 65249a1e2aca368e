/*
 * Adds an array extension that copies a slice of an array into a new array.
 */
using System;

namespace RealPresenceContent.Utilities
{
    public static class ArrayExtension
    {
        public static T[] SubArray<T>(this T[] data, int index, int length)
        {
            T[] result = new T[length];
            // Array.Copy throws if index plus length runs past data, e.g. index 2 and length 3
            // copy data[2], data[3] and data[4].
            Array.Copy(data, index, result, 0, length); 
            return result;
        }
    }

}
