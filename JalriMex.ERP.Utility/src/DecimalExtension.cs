/*
 * Rounds or truncates decimals to a number of places by formatting them with a custom format
 * string and parsing the text back, so both steps use the current culture. MoLing picks a rounding
 * rule by mode number and is built from the Digit overloads. The nullable Digit treats zero places
 * differently from the plain one. The three-argument Digit passes rounding requests to the plain
 * one. A string Contains overload that takes a StringComparison also lives here.
 */
using System;

namespace JalriMex.ERP.Utility
{
    public static class DecimalExtension
    {
        public static bool Contains(this string source, string value, StringComparison comparisonType)
        {
            // An empty value returns true, because IndexOf gives 0 for an empty string.
            return source.IndexOf(value, comparisonType) >= 0;
        }

        /// <summary>
        /// 保留小数位
        /// </summary>
        /// <param name="value"></param>
        /// <param name="lenght">保留小数位</param>
        /// <returns></returns>
        public static decimal Digit(this decimal value, int lenght)
        {
            if (lenght == 0)
            {
                // Zero places does not give a whole number here: "0.##" keeps up to two decimals,
                // so 12.3456 becomes 12.35 and 12.5 stays 12.5.
                return Convert.ToDecimal(value.ToString("0.##"));
            }
            else
            {
                // Negative counts reach this branch and clamp to 0, which leaves s empty.
                // ToString("") then gives the full value, so nothing is rounded. Counts above 28
                // are capped at the decimal type's maximum scale.
                lenght = lenght < 0 ? 0 : lenght;
                lenght = lenght > 28 ? 28 : lenght;

                string s = string.Empty;
                if (lenght > 0)
                {
                    // PadRight yields exactly lenght zeros: lenght 3 builds "0.000", so 1.23456
                    // becomes 1.235.
                    s = "0." + "0".PadRight(lenght, '0');
                }
                return Convert.ToDecimal(value.ToString(s));
            }
        }

        /// <summary>
        /// 保留小数位
        /// </summary>
        /// <param name="value"></param>
        /// <param name="lenght">保留小数位</param>
        /// <returns></returns>
        public static decimal? Digit(this decimal? value, int lenght)
        {
            if (value != null)
            {
                lenght = lenght < 0 ? 0 : lenght;
                lenght = lenght > 28 ? 28 : lenght;

                string s = string.Empty;
                if (lenght > 0)
                {
                    s = "0." + "0".PadRight(lenght, '0');
                }
                // Zero or negative places build "00", which rounds to a whole number, so 12.6
                // becomes 13, unlike the non-nullable overload.
                if (lenght == 0)
                {
                    s = "0" + "0".PadRight(lenght, '0');
                }
                return Convert.ToDecimal(value.Value.ToString(s));
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 数字精度
        /// </summary>
        /// <param name="value"></param>
        /// <param name="lenght">小数点后几位</param>
        /// <param name="flag">true:四舍五入，false:舍弃</param>
        /// <returns></returns>
        public static decimal Digit(this decimal value, int lenght, bool flag)
        {
            if (flag)
                return Digit(value, lenght);
            // s is 10 to the power lenght. Scaling, casting to int and dividing drop the extra
            // digits toward zero: with lenght 1, 12.56 × 10 = 125.6 → 125 → 12.5. The int cast
            // throws OverflowException when the scaled value falls outside the int range.
            string s = "1";
            if (lenght > 0)
            {
                s = "1" + "0".PadRight(lenght, '0');
            }
            return Convert.ToDecimal((int)(value * Convert.ToDecimal(s)) / Convert.ToDecimal(s));
        }

        /// <summary>
        /// Applies the rounding rule chosen by moling. Mode 1, and any value other than 2 to 5,
        /// returns the input unchanged.
        /// </summary>
        public static decimal MoLing(this decimal value, decimal moling)
        {
            if (moling == 1)
            {
            }
            else if (moling == 2)
            {
                // Rounds to two places, then to one: 12.56 stays 12.56 and then becomes 12.6.
                value = Digit(Digit(value, 2), 1);
            }
            else if (moling == 3)
            {
                // Mode 3 keeps the integer part: 12.56 keeps 12, and the
                // tenths digit 5 rounds it up to 13.
                decimal flag = Math.Truncate(Math.Abs(value - Math.Truncate(value)) * 10);
                value = Math.Truncate(value);
                if (flag >= 5)
                {
                    value += 1;
                }
            }
            else if (moling == 4)
            {
                // Truncates to one place, so 12.56 becomes 12.5.
                value = Digit(value, 1, false);
            }
            else if (moling == 5)
            {
                // Mode 5 drops the fractional part, so 12.56 becomes 12 with no rounding.
                value = Math.Truncate(value);
            }

            return value;
        }
    }
}
