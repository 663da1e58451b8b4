/*
 * Converts an int to Chinese numeral characters digit by digit, so 2024 becomes "二Ｏ二四".
 */
using System;

namespace DalvaTec.Service
{
    public class NumberFormatter
    {
        private static string Format(char[] Ln, int number)
        {
            char[] TSN = number.ToString().ToCharArray();
            for (int i = 0; i < TSN.Length; i++)
            {
                // Subtracting 48 (the code of '0') turns each digit character into an index into
                // Ln. A minus sign gives -3 and throws IndexOutOfRangeException.
                TSN[i] = Ln[((int)TSN[i]) - 48];
            }
            return new string(TSN);
        }
        public static string Format(string type, int min)
        {
            char[] Ln = { 'Ｏ', '一', '二', '三', '四', '五', '六', '七', '八', '九' };
            if (type.Equals("Ln"))
            {
                return Format(Ln, min);
            }
            // Any type other than exactly "Ln" (case-sensitive) returns null.
            return null;
        }
    }
}
