// Real replacement for the outside library HexEncodingUtility: text to hex digits and back,
// two hex digits a character.
using System.Text;

namespace HexEncodingUtility
{
    public static class HexEncoding
    {
        public static string AsciiToHex(string ascii)
        {
            StringBuilder sb = new StringBuilder(ascii.Length * 2);
            foreach (char c in ascii)
                sb.Append(((int)c).ToString("X2"));
            return sb.ToString();
        }

        public static string HexToAscii(string hex)
        {
            StringBuilder sb = new StringBuilder(hex.Length / 2);
            for (int i = 0; i + 1 < hex.Length; i += 2)
                sb.Append((char)System.Convert.ToInt32(hex.Substring(i, 2), 16));
            return sb.ToString();
        }
    }
}
