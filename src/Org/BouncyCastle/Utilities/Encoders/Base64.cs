using System;
using System.IO;

namespace Org.BouncyCastle.Utilities.Encoders
{
    /// <summary>
    /// Utility class for converting Binary to Base64 string and back again.
    /// </summary>
    public sealed class Base64
    {
        private Base64()
        {
        }

        /**
        * encode the input data writing it to the given output stream.
        *
        * @return the number of bytes produced.
        */
        public static int Encode(
            byte[]    data,
            Stream outStr)
        {
            byte[] encoded = Encode(data);
            outStr.Write(encoded, 0, encoded.Length);
            return encoded.Length;
        }

        /**
         * encode the input data producing a base 64 encoded byte array.
         *
         * @return a byte array containing the base 64 encoded data.
         */
        public static byte[] Encode(
            byte[]  data)
        {
            return Encode(data, 0, data.Length);
        }

        /**
         * Encode the byte data to base 64 writing it to the given output stream.
         *
         * @return the number of bytes produced.
         */
        public static int Encode(
            byte[]    data,
            int       off,
            int       length,
            Stream   outStr)
        {
            byte[] encoded = Encode(data, off, length);
            outStr.Write(encoded, 0, encoded.Length);
            return encoded.Length;
        }

        /**
        * encode the byte data producing a base 64 encoded byte array.
        *
        * @return a byte array containing the base 64 encoded data.
        */
        public static byte[] Encode(
            byte[]  data,
            int     off,
            int     length)
        {
            string encoded = Convert.ToBase64String(data, off, length);
            return Strings.ToAsciiByteArray(encoded);
        }

        public static string ToBase64String(
            byte[] input)
        {
            return ToBase64String(input, 0, input.Length);
        }

        public static string ToBase64String(
            byte[] input,
            int    offset,
            int    length)
        {
            return Convert.ToBase64String(input, offset, length);
        }

        /**
         * decode the base 64 encoded input data. It is assumed the input data is valid.
         *
         * @return a byte array representing the decoded data.
         */
        public static byte[] Decode(
            byte[] data)
        {
            string encoded = Strings.FromAsciiByteArray(data);
            return Convert.FromBase64String(encoded);
        }

        /**
        * decode the base 64 encoded String data - whitespace will be ignored.
        *
        * @return a byte array representing the decoded data.
        */
        public static byte[] Decode(
            string data)
        {
            return Convert.FromBase64String(data);
        }

        /**
         * decode the base 64 encoded String data writing it to the given output stream,
         * whitespace characters will be ignored.
         *
         * @return the number of bytes produced.
         */
        public static int Decode(
            string data,
            Stream outStr)
        {
            byte[] decoded = Decode(data);
            outStr.Write(decoded, 0, decoded.Length);
            return decoded.Length;
        }
    }
}
