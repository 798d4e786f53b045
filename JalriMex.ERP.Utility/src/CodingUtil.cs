/*
 * Converts Chinese characters to and from four-digit GB2312 zone-position codes, switches text
 * between half-width and full-width forms, and converts among hex strings, bytes, integers and
 * UTF-8 or GB2312 byte text. The zone-position methods rely on the GB2312 rule that each byte is
 * its zone or position number plus 160. CharacterToCoding codes a string by calling
 * ChineseToCoding2 once per character, which first widens ASCII with ToSBC. CodingToChinese
 * decodes a single code and narrows the result with ToDBC. The remaining helpers are independent,
 * and none of them keeps state.
 */
using System;
using System.Text.RegularExpressions;

namespace JalriMex.ERP.Utility
{
    public class CodingUtil
    {

        /// <summary>
        /// 判断是数值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsNumeric(string value)
        {
            // At least one digit is required, so "-1.5", "1." and ".5" match but "", "+" and "." do not.
            return Regex.IsMatch(value, @"^[+-]?(\d+[.]?\d*|[.]\d+)$");
        }

        /// <summary>
        /// 区位码转汉字
        /// </summary>
        /// <param name="coding"></param>
        /// <returns></returns>
        public static string CodingToChinese(string coding)
        {
            // Input that is not numeric returns an empty string instead of throwing.
            if (!IsNumeric(coding))
            {
                return "";
            }

            byte[] code = new byte[2];
            // Only the first four characters are read: the first two give the zone and the next
            // two the position, and anything after them is ignored.
            string areaCode = coding.Substring(0, 2);
            string positionCode = coding.Substring(2, 2);

            // Adding 160 to each half gives the two GB2312 bytes, so "4582" becomes bytes 205 and
            // 242.
            code[0] = (byte)(Convert.ToInt16(areaCode) + 160);
            code[1] = (byte)(Convert.ToInt16(positionCode) + 160);

            // Any full-width Latin or digit form that comes out of the decoded character is folded
            // back to half-width.
            return ToDBC(System.Text.Encoding.GetEncoding("GB2312").GetString(code));
        }



        /// <summary>
        /// 半角转全角
        /// </summary>
        /// <param name="input">任意字符串</param>
        /// <returns>全角字符串</returns>
        ///<remarks>
        ///全角空格为12288，半角空格为32
        ///其他字符半角(33-126)与全角(65281-65374)的对应关系是：均相差65248
        ///</remarks>
        public static string ToSBC(string input)
        {
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == 32)
                {
                    // The half-width space has no fixed offset, so it is mapped separately to the
                    // ideographic space, 12288.
                    c[i] = (char)12288;
                    continue;
                }
                // Every character below 127 is shifted, not only 33 to 126; for example 'A' (65)
                // becomes 65313. Characters from 127 upward, including Chinese, are left
                // unchanged.
                if (c[i] < 127)
                    c[i] = (char)(c[i] + 65248);
            }
            return new string(c);
        }

        /// <summary>
        /// 全角转半角
        /// </summary>
        /// <param name="input">任意字符串</param>
        /// <returns>半角字符串</returns>
        ///<remarks>
        ///全角空格为12288，半角空格为32
        ///其他字符半角(33-126)与全角(65281-65374)的对应关系是：均相差65248
        ///</remarks>
        public static string ToDBC(string input)
        {

            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == 12288)
                {
                    c[i] = (char)32;
                    continue;
                }

                // Only 65281 to 65374 are shifted back, so 65313 returns to 'A' (65) and all other
                // characters stay as they are.
                if (c[i] > 65280 && c[i] < 65375)
                    c[i] = (char)(c[i] - 65248);
            }
            return new string(c);

        }

        /// <summary>
        /// 汉字转区位码
        /// </summary>
        /// <param name="character"></param>
        /// <returns></returns>
        public static string CharacterToCoding(string character)
        {
            string strValue = string.Empty;
            // Each character is coded on its own, which adds four digits per character, so two
            // characters give eight digits and an empty string gives an empty result.
            for (int i = 0; i < character.Length; i++)
            {
                strValue += ChineseToCoding2(character.Substring(i, 1));
            }
            return strValue;
        }

        /// <summary>
        /// 汉字转区位码
        /// </summary>
        /// <param name="chinese"></param>
        /// <returns></returns>
        public static string ChineseToCoding2(string chinese)
        {
            // Making ASCII full-width first lets it encode as two bytes like a Chinese character,
            // so bytes[1] exists. Only the first character is coded, e.g. bytes 176, 161 give
            // "1601".
            chinese = ToSBC(chinese);
            byte[] bytes = System.Text.Encoding.GetEncoding("GB2312").GetBytes(chinese);
            // A first byte below 160 gives a negative zone here, and its minus sign survives
            // PadLeft.
            int areaCode = bytes[0] - 160;
            int positionCode = bytes[1] - 160;
            // PadLeft keeps each half at two digits, so zone 3 with position 5 gives "0305" rather
            // than "35".
            string s1 = areaCode.ToString().PadLeft(2, '0');
            string s2 = positionCode.ToString().PadLeft(2, '0');
            return s1 + s2;
        }

        /// <summary>
        /// 转字节数组
        /// </summary>
        /// <param name="coding"></param>
        /// <returns></returns>
        public static byte[] CodingStrToByte(string coding)
        {
            // The input is read as pairs of hex digits, so "0A1F" gives {10, 31}; with an odd
            // length, Substring fails on the last single character.
            byte[] data = new byte[coding.Length / 2];
            int index = 0;
            for (int i = 0; i < coding.Length; i += 2)
            {
                data[index] = Convert.ToByte(coding.Substring(i, 2), 16);
                index++;
            }
            return data;
        }

        /// <summary>
        /// 16字节转16进制字符串
        /// </summary>
        /// <param name="_hex16Byte"></param>
        /// <returns></returns>
        public static string Hex16ByteToHex16String(byte[] _hex16Byte)
        {
            string data = string.Empty;
            if (_hex16Byte != null)
            {
                for (int i = 0; i < _hex16Byte.Length; i++)
                {
                    // "X2" writes two upper-case digits per byte, so {10, 255} gives "0AFF", and
                    // null gives an empty string.
                    data += _hex16Byte[i].ToString("X2");
                }
            }

            return data;
        }

        /// <summary>
        /// 十六进制字符串转换成10进制整数值
        /// </summary>
        /// <param name="strColorValue"></param>
        /// <returns></returns>
        public static int GetHexadecimalValue(string strColorValue)
        {
            char[] ch = strColorValue.ToCharArray();//把数字转换成数组存储
            int colorValue = 0;//结果：转换后的十进制整数

            try
            {
                for (int i = 0; i < ch.Length; i++)
                {
                    //用查表法，字母a-f分别等于数字10-15
                    string charValue = ch[i].ToString().ToUpper();
                    // Letters A to F, in either case, become "10" to "15", and digits pass through
                    // unchanged; any other character makes Convert.ToInt32 throw, which the catch
                    // turns into 0.
                    switch (charValue)
                    {
                        case "A":
                            charValue = "10";
                            break;
                        case "B":
                            charValue = "11";
                            break;
                        case "C":
                            charValue = "12";
                            break;
                        case "D":
                            charValue = "13";
                            break;
                        case "E":
                            charValue = "14";
                            break;
                        case "F":
                            charValue = "15";
                            break;
                        default:
                            break;
                    }
                    //求出16进制每位的值，比如F位在右边的第二位，16进制F的值就应该是15*16的2-1次方=240.
                    double abc = Math.Pow(16, Convert.ToDouble((ch.Length - i - 1)));
                    // Each digit is multiplied by 16 to the power of its distance from the right,
                    // so "1F" gives 1×16 + 15 = 31 and an empty string gives 0. With nine or more
                    // digits, the place value no longer fits in an Int32, so the conversion throws
                    // and 0 is returned.
                    colorValue = colorValue + Convert.ToInt32(charValue) * Convert.ToInt32(abc);
                }

            }
            catch (Exception ex)
            {
                ex.ToString();
                return 0;
            }
            return colorValue;

        }

        public static byte[] StringToBytes(string TheString)
        {
            System.Text.Encoding utf8 = System.Text.Encoding.GetEncoding("UTF-8");
            System.Text.Encoding gbk = System.Text.Encoding.GetEncoding("gb2312");
            byte[] utfBytes = utf8.GetBytes(TheString);
            // The text is encoded to UTF-8 and then re-encoded to GB2312, and characters GB2312
            // cannot hold are replaced by the encoding's fallback.
            byte[] gbBytes = System.Text.Encoding.Convert(utf8, gbk, utfBytes);
            return gbBytes;
        }

        public static string BytesToString(byte[] Bytes)
        {
            System.Text.Encoding utf8 = System.Text.Encoding.GetEncoding("UTF-8");
            System.Text.Encoding gbk = System.Text.Encoding.GetEncoding("gb2312");
            // This reverses StringToBytes, reading the bytes as GB2312 and returning them as a
            // .NET string through UTF-8.
            byte[] newBytes = System.Text.Encoding.Convert(gbk, utf8, Bytes);
            return utf8.GetString(newBytes);
        }

    }
}
