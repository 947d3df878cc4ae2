/*
 * Converts numbers between forms: integers to Roman numerals, Roman numerals back to integers, and
 * decimal strings to Chinese numerals, plus a check for integer strings. TraChinaNoToNo parses and
 * range-checks the input and removes a sign. It then splits at the decimal point, giving the
 * integer part to ConvertIntegral, which adds unit characters and collapses zeros, and the
 * fractional part to ConvertFractional, which maps digits one by one.
 */
namespace PELRADOR.Common.CAD.Other
{
    using System.Text;
    using System.Text.RegularExpressions;


    public class TranNum
    {
        #region 数字转换为罗马数字
        /// <summary>
        /// Greedy table walk from the largest value down, appending a symbol while n still covers
        /// it. For 1994 that is M (994 left), CM (94), XC (4), IV, giving "MCMXCIV". Zero or a
        /// negative n gives an empty string.
        /// </summary>
        public static string GetLoumaNumber(int n)
        {
            int[] num = new int[13] { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
            string[] number = new string[13] { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
            int i = 0;
            string s = "";
            while (n > 0)
            {
                while (n >= num[i])//判断数值
                {
                    n -= num[i];
                    s += number[i];
                }
                i++;
            }
            return s;
        }
        #endregion

        #region 罗马数字转换为数字
        /// <summary>
        /// Read from the right, a value smaller than the one after it is subtracted, so "IV" gives
        /// 4 and "VI" 6; unknown characters add 0.
        /// </summary>
        public int ConvertData(string roman)
        {
            // Lowercase input is accepted.
            roman = roman.ToUpper(); //将输入的字符串转化为大写
            // An underscore before V, X, L, C, D or M marks that letter times 1000. It is swapped
            // for one placeholder letter that Convert2 knows, so "_XIV" becomes "RIV" and
            // evaluates to 10004.
            roman = roman.Replace("_V", "S"); //将输入的字符串字符中"_V"转换为"S"
            roman = roman.Replace("_X", "R");
            roman = roman.Replace("_L", "Q");
            roman = roman.Replace("_C", "P");
            roman = roman.Replace("_D", "O");
            roman = roman.Replace("_M", "N");
            int r = 0;              //对赋值进行初始化
            int n = 0;            //对罗马数字长度初始化
            int last = 0;         //右边一位的值
            int i = roman.Length - 1; //接收罗马数字长度
            char[] Roman2 = roman.ToCharArray(); //将字符串转换为字符数组
            while (i >= 0)         //判断i值是否大于等于0
            {
                n = i;    //将i值赋给n
                int v = Convert2(Roman2[n]); //取得罗马数字
                r += v < last ? -v : v;   //比右边一位小则减，否则加
                last = v;
                i--;   //i自减
            }
            return r;   //返回值
        }

        /// <summary>
        /// 判断roman值，返回相应的结果
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private int Convert2(char c)
        {
            // An unknown character yields 0 and also sets last to 0, so the letter before it is
            // always added: "I V" with a space gives 6, not 4.
            switch (c)
            {
                case 'I':
                    return 1;
                case 'V':
                    return 5;
                case 'X':
                    return 10;
                case 'L':
                    return 50;
                case 'C':
                    return 100;
                case 'D':
                    return 500;
                case 'M':
                    return 1000;
                case 'S':
                    return 5000;
                case 'R':
                    return 10000;
                case 'Q':
                    return 50000;
                case 'P':
                    return 100000;
                case 'O':
                    return 500000;
                case 'N':
                    return 1000000;
                default:
                    return 0;
            }
        }
        #endregion

        #region 将整数转换成对应的大写字符
        /// <summary>
        /// 将整数转换成对应的大写字符
        /// </summary>
        /// <param name="strDigit"></param>
        /// <returns></returns>
        public static string TraChinaNoToNo(string strDigit)
        {
            // Digit characters 0 to 9, and the unit characters for ten, hundred, thousand,
            // ten-thousand (万) and hundred-million (亿).
            char[] chnTextArray = { '零', '一', '二', '三', '四', '五', '六', '七', '八', '九' };
            char[] chnDigitArray = { '十', '百', '千', '万', '亿' };

            decimal decDigit;
            try
            {
                // With its default number style decimal.Parse also accepts a trailing sign, which
                // is why the sign is looked for at both ends below.
                decDigit = decimal.Parse(strDigit);
            }
            catch (System.FormatException)
            {
                throw new System.Exception("输入数字的格式不正确。");
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            // Caps the magnitude below 10^16, at most 16 integer digits, which is as far as
            // ConvertIntegral assigns units.
            if (decDigit <= -10000000000000000 || decDigit >= 10000000000000000)
            {
                throw new System.Exception("输入数字太大或太小，超出范围。");
            }

            System.Text.StringBuilder fraction = new System.Text.StringBuilder();

            //处理输入数字的符号
            if ("+" == strDigit.Substring(0, 1))
            {
                strDigit = strDigit.Substring(1);
            }
            else if ("-" == strDigit.Substring(0, 1))
            {
                fraction.Append('负');
                strDigit = strDigit.Substring(1);
            }
            else if ("+" == strDigit.Substring(strDigit.Length - 1, 1))
            {
                strDigit = strDigit.Substring(0, strDigit.Length - 1);
            }
            else if ("-" == strDigit.Substring(strDigit.Length - 1, 1))
            {
                fraction.Append('负');
                strDigit = strDigit.Substring(0, strDigit.Length - 1);
            }

            //处理输入数字的小数
            int dotIndex;
            // Example "-12.05": 负, then 十二 from ConvertIntegral, then 点 and 零五, giving "负十二点零五".
            // ".5" gets 零 as its integer part, and "3." gets no 点.
            if (-1 == (dotIndex = strDigit.IndexOf('.')))
            {
                fraction.Append(ConvertIntegral(strDigit, chnTextArray, chnDigitArray));//ConvertIntegral：数字转大写
            }
            else
            {
                if (0 == dotIndex)
                {
                    fraction.Append('零');
                }
                else
                {
                    fraction.Append(ConvertIntegral(strDigit.Substring(0, dotIndex), chnTextArray, chnDigitArray));
                }

                if (strDigit.Length - 1 != dotIndex)
                {
                    fraction.Append('点');
                    fraction.Append(ConvertFractional(strDigit.Substring(dotIndex + 1), chnTextArray));
                }
            }

            return fraction.ToString();
        }
        #endregion

        #region 整数部分转换为大写中文值

        /// <summary>
        /// 转成大写
        /// </summary>
        /// <param name="strIntegral">输入</param>
        /// <param name="chnText">大写词组</param>
        /// <param name="chnDigit">十百千万亿</param>
        /// <returns></returns>
        protected static string ConvertIntegral(string strIntegral,
            char[] chnText, char[] chnDigit)
        {
            // Parsing and reprinting through long drops leading zeros, so "007" becomes "7".
            char[] sbNumber = long.Parse(strIntegral).ToString().ToCharArray();
            StringBuilder sb = new StringBuilder();

            //将整数变为数组
            int i;
            // j is the power of ten of the current digit.
            int j = sbNumber.Length - 1;

            // Every digit but the last is followed by its unit: j % 4 of 1 to 3 gives 十, 百 or 千, j
            // of 4 or 12 gives 万, and 8 gives 亿. For 10203 this yields "一万零千二百零十" before the last
            // digit.
            for (i = 0; i < sbNumber.Length - 1; i++)
            {
                sb.Append(chnText[sbNumber[i] - '0']);
                //数字0~9为48~57
                if (0 == j % 4)
                {
                    if (4 == j || 12 == j)
                    {
                        sb.Append(chnDigit[3]);
                    }
                    else if (8 == j)
                    {
                        sb.Append(chnDigit[4]);
                    }
                }
                else
                {
                    sb.Append(chnDigit[j % 4 - 1]);
                }
                j--;
            }

            // A final 0 is left out unless it is the only digit, so "0" still gives 零.
            if ('0' != sbNumber[sbNumber.Length - 1] || 1 == sbNumber.Length)
            {
                sb.Append(chnText[sbNumber[i] - '0']);
            }
            i = 0;
            int tempIndex;
            bool flag;
            string str;
            // Scans in digit–unit pairs. A run of 零 pairs shrinks to one 零, and a 零 just before 万
            // or 亿 is dropped while the unit is kept. "一万零千二百零十三" thus becomes "一万零二百零三".
            while (i < sb.Length)
            {
                tempIndex = i;
                flag = false;
                while (tempIndex < sb.Length - 1 && "零" == sb.ToString().Substring(tempIndex, 1))
                {
                    str = sb.ToString().Substring(tempIndex + 1, 1);
                    if ("万" == str || "亿" == str)
                    {
                        flag = true;
                        break;
                    }
                    tempIndex += 2;
                }

                if (tempIndex != i)
                {
                    sb = sb.Remove(i, tempIndex - i);
                    if (i <= sb.Length - 1 && !flag)
                    {
                        sb = sb.Insert(i, '零');
                        ++i;
                    }
                }
                if (flag)
                {
                    sb = sb.Remove(i, 1);
                    ++i;
                }
                else
                    i += 2;
            }

            //处理结果：数字10至19处理
            int indexS = sb.ToString().IndexOf("亿万");
            if (-1 != indexS)
            {
                if ((sb.Length - 2 != indexS) && ((indexS + 2) < sb.Length) &&
                    "零" != sb.ToString().Substring(indexS + 2, 1))
                    sb = sb.Replace("亿万", "亿零", indexS, 2);
                else
                    sb = sb.Replace("亿万", "亿", indexS, 2);
            }
            // A leading 一十 is shortened to 十, so 12 gives 十二 and 150000 gives 十五万.
            if (sb.Length > 1 && "一十" == sb.ToString().Substring(0, 2))
            {
                sb = sb.Remove(0, 1);
            }

            return sb.ToString();
        }

        #endregion

        #region 将小数部分转换为大写中文

        /// <summary>
        /// 将小数部分转换为大写中文
        /// </summary>
        /// <param name="strFractional"></param>
        /// <param name="chnText"></param>
        /// <returns></returns>
        protected static string ConvertFractional(string strFractional, char[] chnText)
        {
            char[] fractionNumber = strFractional.ToCharArray();
            StringBuilder sb = new StringBuilder();
            // Each fractional digit maps to its character with no units, so "05" gives 零五.
            for (int i = 0; i < fractionNumber.Length; ++i)
            {
                sb.Append(chnText[fractionNumber[i] - '0']);
            }
            return sb.ToString();
        }

        #endregion

        #region 判断是否为数字值
        /// <summary>
        /// 判断值是否为数字值
        /// </summary>
        /// <param name="strNum"></param>
        /// <returns></returns>
        public static bool IsNum(string strNum)
        {
            // Requires an optional leading minus and one or more digits. A plus sign, decimal
            // point or spaces fail, and null gives false.
            if (strNum != null && Regex.IsMatch(strNum, @"^-?\d+$"))
                return true;
            return false;
        }
        #endregion
    }

}
