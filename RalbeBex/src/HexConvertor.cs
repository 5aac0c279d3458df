using System;
using System.Text;

namespace TORTERIO_Utils
{
    /// <summary>
    /// Conversions between bytes and their hex text, as the card commands are written
    /// </summary>
    public class HexConvertor
    {
        /// <summary>
        /// Upper-case hex, two digits a byte, no separators
        /// </summary>
        /// <returns>the hex text, null for null</returns>
        public static string AsHex(byte[] data)
        {
            if (data == null)
                return null;

            return Convert.ToHexString(data);
        }

        /// <summary>
        /// The status word of a card response, as the error codes key it ("63C2")
        /// </summary>
        public static string AsHex(int sw1, int sw2)
        {
            return sw1.ToString("X2") + sw2.ToString("X2");
        }

        /// <summary>
        /// Each character's code as one hex byte: "1234" gives "31323334"
        /// </summary>
        public static string StringtoHex(string text)
        {
            StringBuilder hex = new StringBuilder();
            foreach (char c in text)
                hex.Append(((int)c).ToString("X2"));
            return hex.ToString();
        }

        /// <summary>
        /// The bytes of a hex text
        /// </summary>
        /// <returns>the bytes, null when the text is null, of odd length or not hex</returns>
        public static byte[] AsBytes(string hex)
        {
            if (hex == null || hex.Length % 2 != 0)
                return null;

            try
            {
                return Convert.FromHexString(hex);
            }
            catch (FormatException)
            {
                return null;
            }
        }
    }
}
