using System;
using System.Text;

namespace BusinessLibrary.Utils
{
    /// <summary>
    /// Converts rowversions between byte arrays and hex text, and compares them as unsigned
    /// big-endian numbers.
    /// </summary>
    public class ByteArrayUtils
    {
        /// <summary>
        /// Two uppercase hex digits per byte, e.g. { 0x00, 0x1F } gives "001F". Null gives "".
        /// </summary>
        public static string GetHex(byte[] bytes)
        {
            if (bytes == null)
                return "";

            StringBuilder hex = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
                hex.Append(b.ToString("X2"));
            return hex.ToString();
        }

        /// <summary>
        /// Parses hex text written by GetHex. Null or empty text gives null.
        /// </summary>
        public static byte[] StringToByteArray(string hex)
        {
            if (string.IsNullOrEmpty(hex))
                return null;

            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return bytes;
        }

        /// <summary>
        /// Compares two values as unsigned big-endian numbers, so leading zero bytes do not count
        /// and an all-zero value equals new byte[1]. Null is lower than any value, 0 included.
        /// </summary>
        public int Compare(byte[] a, byte[] b)
        {
            if (a == null || b == null)
                return (a == null ? 0 : 1) - (b == null ? 0 : 1);

            int startA = FirstNonZero(a);
            int startB = FirstNonZero(b);
            int lengthA = a.Length - startA;
            int lengthB = b.Length - startB;
            if (lengthA != lengthB)
                return lengthA.CompareTo(lengthB);

            for (int i = 0; i < lengthA; i++)
            {
                if (a[startA + i] != b[startB + i])
                    return a[startA + i].CompareTo(b[startB + i]);
            }
            return 0;
        }

        private static int FirstNonZero(byte[] bytes)
        {
            int i = 0;
            while (i < bytes.Length && bytes[i] == 0)
                i++;
            return i;
        }
    }
}
