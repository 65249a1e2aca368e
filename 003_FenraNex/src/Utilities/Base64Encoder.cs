/*
 * Converts strings to and from Base64, using UTF-8 for the text bytes. Any failure is rethrown as
 * a plain Exception whose message carries the original message.
 */
using System;
using System.Text;

namespace RealPresenceContent.Utilities
{
    /// <summary>
    /// Encoding/Decoding strings in Base64 format.
    /// </summary>
    class Base64Encoder
    {
        public static string Encode(string data)
        {
            try
            {
                byte[] dataEncode = new byte[data.Length];
                // The UTF-8 bytes of "hi" are 0x68 0x69, which ToBase64String turns into "aGk=".
                dataEncode = Encoding.UTF8.GetBytes(data);
                return Convert.ToBase64String(dataEncode);
            }
            catch (Exception ex)
            {
                // Null input also lands here, through the NullReferenceException raised by
                // data.Length.
                throw new System.Exception("Error in base64Encode" + ex.Message);
            }
        }

        public static string Decode(string data)
        {
            try
            {
                System.Text.UTF8Encoding encoder = new System.Text.UTF8Encoding();
                System.Text.Decoder utf8Decode = encoder.GetDecoder();

                // Input that is not valid Base64 throws FormatException here, which the catch
                // below reports.
                byte[] codeBase64PerService = Convert.FromBase64String(data);
                // Counting the characters first lets the array below be sized exactly for
                // GetChars.
                int charCount = utf8Decode.GetCharCount(codeBase64PerService, 0, codeBase64PerService.Length);
                char[] decodedChar = new char[charCount];
                utf8Decode.GetChars(codeBase64PerService, 0, codeBase64PerService.Length, decodedChar, 0);

                string result = new String(decodedChar);
                // Removes every NUL character, so zero bytes in the decoded data never appear in
                // the result.
                return result.Replace("\0", string.Empty);
            }
            catch (Exception ex)
            {
                throw new System.Exception("Error in base64Decode" + ex.Message);
            }
        }
    }
}
