using System.Text;

namespace TORTERIO_Utils
{
    public class Utils
    {
        /// <summary>
        /// The byte as a number from 0 to 255
        /// </summary>
        public static int toUnsignedInt(byte b)
        {
            return b;
        }

        /// <summary>
        /// The high byte of a 16-bit offset
        /// </summary>
        public static byte Hi(int value)
        {
            return (byte)((value >> 8) & 0xFF);
        }

        /// <summary>
        /// The low byte of a 16-bit offset
        /// </summary>
        public static byte Low(int value)
        {
            return (byte)(value & 0xFF);
        }

        /// <summary>
        /// Reads UTF-16 big-endian text and gives Latin digits for the Arabic-Indic ones (U+0660 to U+0669)
        /// </summary>
        public static string ArabicNumberToLatin(byte[] data, int offset, int length)
        {
            StringBuilder latin = new StringBuilder();
            foreach (char c in Encoding.BigEndianUnicode.GetString(data, offset, length))
            {
                if (c >= '\u0660' && c <= '\u0669')
                    latin.Append((char)('0' + (c - '\u0660')));
                else
                    latin.Append(c);
            }
            return latin.ToString();
        }
    }
}
