/*
 * Turns a string into a string of single letters. Each character that encodes to more than one
 * byte in code page 936 becomes a lowercase letter, chosen by looking its two-byte code up in a
 * table of ranges. Every other character is copied unchanged. GetChineseSpell walks the text one
 * UTF-16 unit at a time and joins the pieces that GetSpellCode returns; a null text throws.
 */
using System;
using System.Linq;
using System.Text;

namespace AlvaLix.Util
{
    public class CNSpellTranslator
    {
        private static readonly Encoding Gb2312 = Encoding.GetEncoding(936);

        public static string GetChineseSpell(string strText)
        {
            int len = strText.Length;
            StringBuilder myStr = new StringBuilder();
            for (int i = 0; i < len; i++)
            {
                myStr.Append(GetSpellCode(strText.Substring(i, 1)));
            }
            return myStr.ToString();
        }

        private static string GetSpellCode(string cnChar)
        {
            // The table is of GB2312 codes, so the character is encoded as GB2312 whatever the
            // system code page is.
            byte[] arrCN = Gb2312.GetBytes(cnChar);
            if (arrCN.Length > 1)
            {
                int area = (short)arrCN[0];
                int pos = (short)arrCN[1];
                // The first byte is the high half of the code. For example, bytes 0xB0 and 0xA1
                // give 176 * 256 + 161 = 45217, which is the first table entry and yields 'a'.
                int code = (area << 8) + pos;
                int[] areacode = new int[]{45217,45253,45761,46318,46826,47010,47297,47614,
				                  48119,48119,49062,49324,49896,50371,50614,50622,50906,51387,
				          51446,52218,52698,52698,52698,52980,53689,54481};
                short start = Convert.ToInt16('a');
                for (int i = 0; i < 26; i++)
                {
                    int max = 55290;
                    if (i != 25)
                    {
                        max = areacode[i + 1];
                    }
                    // Range i runs from areacode[i] up to the next entry, and the last range runs
                    // up to 55290. Equal neighbouring entries make empty ranges, so their letters
                    // are never returned. A code below 45217, or at or above 55290, falls through
                    // to "?".
                    if (areacode[i] <= code && code < max)
                    {
                        return Gb2312.GetString(new byte[] { (byte)(start + i) });
                    }
                }
                return "?";
            }
            else
            {
                // A character that encodes to a single byte, such as an ASCII letter or digit,
                // passes through as it is.
                return cnChar;
            }
        }

    }
}
