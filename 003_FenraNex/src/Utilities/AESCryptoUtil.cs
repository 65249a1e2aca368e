/*
 * Declares a public class with no fields, methods or behavior of its own.
 */
using System.Security.Cryptography;


namespace RealPresenceContent.Utilities
{
    public class AESCryptoUtil
    {
    }
}
