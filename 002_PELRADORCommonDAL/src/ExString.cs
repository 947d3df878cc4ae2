/*
 * Provides string helpers: regex format checks, escaping for a DataView LIKE filter,
 * half-width/full-width conversion, finding a number in a code, and a reversible password
 * encoding. The encoding runs ToMD5 → Encrypt → InsertRand. FromMD5 undoes it with DeleteRand →
 * Decrypt and then drops the two random digits, so both must use the same key. Every method is
 * static and keeps no state.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.IO;

namespace PELRADOR.Common.DAL
{
    /// <summary>
    /// 字符串
    /// </summary>
    public static class ExString
    {
        /// <summary>
        /// 获取字符串最后的数字（如"SH-SXX-1"--1；"SH-SXX-2"--2；……；"SH-SXX-10"--10……）
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="indexStart">起始索引（返回值，用于替换字符）</param>
        /// <returns></returns>
        public static string GetEndNumer(string txt, out int indexStart)
        {
            // Scans from the end for the last run of digits and returns it, with indexStart set to
            // where the run begins. For "SH-SXX-10", '0' at 8 sets isEnd and index=8, and i is
            // stepped back so that position is re-read. The window then grows "0", "10", "-10",
            // and the first non-digit window returns "10" with indexStart 7. Trailing letters are
            // allowed: "AB12CD" returns "12", indexStart 2. With no digits found it returns "0"
            // and indexStart stays txt.Length.
            string newNum = string.Empty;
            bool isEnd = false;
            int index = txt.Length - 1;
            indexStart = txt.Length;
            for (int i = 1; i < txt.Length; i++)
            {
                if (isEnd)
                {
                    string str = txt.Substring(txt.Length - i, index + 1 - (txt.Length - i));
                    if (IsNumber(str))
                    {
                        newNum = str;
                    }
                    else
                    {
                        if (newNum.Equals(string.Empty))
                            continue;
                        else
                        {
                            indexStart = txt.Length - i + 1;
                            return newNum;
                        }
                    }
                }
                else
                {
                    if (i >= txt.Length - 1) continue;
                    string str = txt.Substring(txt.Length - i, 1);
                    if (IsNumber(str))
                    {
                        isEnd = true;
                        index = txt.Length - i;
                        i--;
                    }
                }
            }
            return "0";
        }
        /// <summary>
        /// 过滤查询条件(Sql模糊查询)
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        public static string DvRowFilter(this string inputString)
        {
            // Escapes text for a LIKE pattern in a DataView RowFilter. '[', '%' and '^' are
            // wrapped in brackets so they match literally, and a single quote is doubled so it
            // cannot end the literal, e.g. "a'%" becomes "a''[%]". Null or empty input returns "".
            StringBuilder retVal = new StringBuilder();
            if (!string.IsNullOrEmpty(inputString))
            {
                char[] charArray = inputString.ToCharArray();
                foreach (char c in charArray)
                {
                    switch (c)
                    {
                        case '[': retVal.Append("[[]"); break;
                        case '\'': retVal.Append("''"); break;
                        case '%': retVal.Append("[%]"); break;
                        case '^': retVal.Append("[^]"); break;
                        default: retVal.Append(c); break;
                    }
                }
            }
            return retVal.ToString();
        }
        /// <summary>
        /// 是否为整型
        /// </summary>
        /// <param name="strNum"></param>
        /// <returns></returns>
        public static bool IsInt(string strNum)
        {
            // Accepts an optional leading minus and one or more digits; a plus sign, spaces or a
            // decimal point fail.
            Regex reg = new Regex(@"^-?\d+$");

            return reg.IsMatch(strNum);
        }
        /// <summary>
        /// 是否为数字
        /// </summary>
        /// <param name="strNum"></param>
        /// <returns></returns>
        public static bool IsNumber(string strNum)
        {
            // One or more digits with no sign; GetEndNumer applies this test to each window it
            // reads.
            Regex reg = new Regex("^[0-9]\\d*$");
            return reg.IsMatch(strNum);
        }
        /// <summary>
        /// 是否为浮点数
        /// </summary>
        /// <param name="strNum">字符串</param>
        /// <returns></returns>
        public static bool IsFloat(this string strNum)
        {
            // Accepts "-12" and "3.50" but not "1.", ".5" or "+1"; a fraction needs digits on both
            // sides of the dot.
            Regex reg = new Regex(@"^(-?\d+)(\.\d+)?$");
            return reg.IsMatch(strNum);
        }
        /// <summary>
        /// 检查输入比例的正确格式（比如：1:500）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsScale(string strScale)
        {
            // Only the end is anchored, so any string ending in "1:" plus digits matches, e.g.
            // "1:500" and also "21:500".
            Regex reg = new Regex(@"1:\d+$");
            return reg.IsMatch(strScale);
        }
        /// <summary>
        /// 检查输入设备号的正确格式（比如：Te:Dispatch）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsTerName(string strName)
        {
            // True when some colon has at least one character before and after it, e.g.
            // "Te:Dispatch"; "Te:" and ":x" fail.
            return System.Text.RegularExpressions.Regex.IsMatch(strName, @".+:.+");
        }
        /// <summary>
        /// 检查文件名称合法性
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static bool IsFileName(string fileName)
        {
            // Null or more than 255 characters gives false. The pattern needs at least one
            // character and forbids \ / : * ? " < > | and any whitespace except inner plain
            // spaces. The last character may not be a dot or space: "a b.txt" passes, while
            // "name." and " a" fail.
            if (fileName == null || fileName.Length > 255)
                return false;
            else
                return System.Text.RegularExpressions.Regex.IsMatch(fileName, @"^([^\s\\/:\*\?\""<>\|](\x20|[^\s\\/:\*\?\""<>\|])*)?[^\s\\/:\*\?\""<>\|\.]$");
        }
        /// <summary>
        /// 检查电子邮件
        /// </summary>
        /// <param name="strEmail"></param>
        /// <returns></returns>
        public static bool IsEmail(string strEmail)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(strEmail, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");

        }
        /// <summary>
        ///  半角转全角
        /// </summary>
        /// <param name="input">任意字符串</param>
        /// <returns>全角字符串</returns>
        public static string ToSBC(string input)
        {
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                // A space maps to 12288 (U+3000, the full-width space); every other character
                // below 127 moves up by 65248 into the full-width block, e.g. 'A' 65 becomes
                // 65313.
                if (c[i] == 32)
                {
                    c[i] = (char)12288;
                    continue;
                }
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
        public static string ToDBC(string input)
        {
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                // Reverse of ToSBC: 12288 becomes a space, and 65281-65374 move down by 65248 to
                // 33-126; all other characters are kept.
                if (c[i] == 12288)
                {
                    c[i] = (char)32;
                    continue;
                }
                if (c[i] > 65280 && c[i] < 65375)
                    c[i] = (char)(c[i] - 65248);
            }
            return new string(c);
        }
        /// <summary>
        /// 进行DES加密
        /// </summary>
        /// <param name="strPwd"></param>
        /// <returns></returns>
        public static string ToMD5(string strPwd)
        {
            try
            {
                string strSKey = "CHANGEME";

                //生成一个随机数是为了防止产生相同的2个字符串
                Random Rad = new Random();
                // Next(10, 99) yields 10 to 98, always exactly two characters, which FromMD5
                // relies on when it strips the last two; any exception in this method returns "".
                strPwd = strPwd + Rad.Next(10, 99).ToString();

                //先进行DES加密
                string strEncrypt = Encrypt(strPwd, strSKey);
                //联接字符串
                return InsertRand(strEncrypt);
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// 进行DES解密
        /// </summary>
        /// <param name="strPwd"></param>
        /// <returns></returns>
        public static string FromMD5(string strPwd)
        {
            try
            {
                string strSKey = "CHANGEME";

                // Undoes ToMD5 in reverse order: strip the InsertRand prefix, decrypt, then drop
                // the two trailing random digits. Invalid Base64 or a decrypt failure is caught
                // and returns "".
                strPwd = DeleteRand(strPwd);

                //先进行DES解密
                string strDecrypt = Decrypt(strPwd, strSKey);
                string strTmp = strDecrypt;
                if (strTmp.Length > 1)
                {
                    strTmp = strTmp.Remove(strTmp.Length - 2);
                }
                return strTmp;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// 随机在字符串中插入数据（当长度不足32的情况下）
        /// </summary>
        /// <param name="strPwd"></param>
        public static string InsertRand(string strPwd)
        {
            // For input shorter than 32, cot = 30 - length random digits are inserted at the
            // front, then cot is prefixed as two digits, giving 2 + cot + length = 32 characters.
            // A 24-character Base64 string gets cot 6: "06", six digits, then the original; longer
            // input is returned unchanged.
            if (strPwd.Length < 32)
            {
                int cot = 30 - strPwd.Length;
                Random Rad = new Random();
                for (int i = 0; i < cot; i++)
                {
                    strPwd = strPwd.Insert(i, Rad.Next(0, 10).ToString());
                }
                strPwd = cot.ToString().PadLeft(2, '0') + strPwd;
            }
            return strPwd;
        }
        /// <summary>
        /// 去除插入的随机数
        /// </summary>
        /// <param name="strPwd"></param>
        public static string DeleteRand(string strPwd)
        {
            // Only a string of exactly 32 characters is treated as padded: its first two
            // characters give cot, and the first cot + 2 characters are dropped. So "06" plus six
            // digits plus 24 characters returns the last 24; a non-numeric prefix parses to 0 and
            // leaves the string unchanged.
            if (strPwd.Length == 32)
            {
                string sCot = strPwd.Substring(0, 2);
                int cot = 0;
                int.TryParse(sCot, out cot);
                if (cot > 0)
                {
                    strPwd = strPwd.Substring(cot + 2);

                }
            }
            return strPwd;
        }
        /// <summary>
        /// DES加密算法
        /// </summary>
        /// <param name="pToEncrypt"></param>
        /// <param name="sKey"></param>
        /// <returns></returns>
        public static string Encrypt(string pToEncrypt, string sKey)
        {
            // UTF-8 bytes are DES-encrypted with the library defaults (CBC mode, PKCS7 padding)
            // and returned as Base64. The ASCII bytes of sKey serve as both key and IV, so sKey
            // must be exactly 8 bytes or assigning Key throws.
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                byte[] inputByteArray = Encoding.UTF8.GetBytes(pToEncrypt);

                des.Key = Encoding.ASCII.GetBytes(sKey);
                des.IV = Encoding.ASCII.GetBytes(sKey);

                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(inputByteArray, 0, inputByteArray.Length);
                        cs.FlushFinalBlock();
                        cs.Close();
                    }
                    string str = Convert.ToBase64String(ms.ToArray());
                    ms.Close();
                    return str;
                }
            }
        }
        /// <summary>
        ///  DES 解密算法
        /// </summary>
        /// <param name="pToDecrypt"></param>
        /// <param name="sKey"></param>
        /// <returns></returns>
        public static string Decrypt(string pToDecrypt, string sKey)
        {
            // Mirrors Encrypt with the same key and IV rule; FromBase64String throws on text that
            // is not valid Base64.
            byte[] inputByteArray = Convert.FromBase64String(pToDecrypt);

            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                des.Key = Encoding.ASCII.GetBytes(sKey);
                des.IV = Encoding.ASCII.GetBytes(sKey);

                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(inputByteArray, 0, inputByteArray.Length);
                        cs.FlushFinalBlock();
                        cs.Close();
                    }
                    string str = Encoding.UTF8.GetString(ms.ToArray());
                    ms.Close();
                    return str;
                }
            }
        }
        /// <summary>
        /// 是否含特殊字符
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsSpecialString(string str)
        {
            // Returns true only when str passes IsFileName and contains none of the listed
            // punctuation, so "abc_1" gives true and "a-b" false; null gives false through
            // IsFileName before any Contains call.
            if (IsFileName(str) &&
                !str.Contains("`") && !str.Contains("~") && !str.Contains("!") &&
                !str.Contains("@") && !str.Contains("#") && !str.Contains("$") &&
                !str.Contains("%") && !str.Contains("^") && !str.Contains("&") &&
                !str.Contains("*") && !str.Contains("(") && !str.Contains(")") &&
                !str.Contains("-") && !str.Contains("+") && !str.Contains("=") &&
                !str.Contains("|") && !str.Contains("{") && !str.Contains("}") &&
                !str.Contains("\"") && !str.Contains("'") && !str.Contains(";") &&
                !str.Contains(":") && !str.Contains("?") && !str.Contains("/") &&
                !str.Contains(">") && !str.Contains("<") && !str.Contains(",")
                && !str.Contains(".")
                )
                return true;
            else
                return false;
        }
    }
}
