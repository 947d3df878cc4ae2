/*
 * Expands compact KKS code notations in the FCode column of a DataTable into one row per concrete
 * code, in place. ExKKSCODE first calls OpeWaves pass after pass to turn each '~' numeric range
 * into a run of numbered codes, then calls OpeComma pass after pass to split ','-separated
 * alternatives. Each pass handles one '~' or ',' in every row present when it starts and appends
 * the extra rows to the table. When an attribute column name is given, its ';'-separated values
 * are handed out to the generated rows in order. The table must have an FCode column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace PELRADOR.Common.DAL
{
    public class KKSCODEEx
    {
        /// <summary>
        /// 扩展KKS码
        /// </summary>
        /// <param name="dtNewData">需要扩展KKS的数据</param>
        public static void ToKKSCODEEx(DataTable dtNewData)
        {
            ExKKSCODE(dtNewData, string.Empty);
        }

        /// <summary>
        /// 扩展KKS码
        /// </summary>
        /// <param name="dtNewData">需要扩展KKS的数据</param>
        /// <param name="attName">属性名称</param>
        public static void ToKKSCODEEx(DataTable dtNewData, string attName)
        {
            ExKKSCODE(dtNewData, attName);
        }

        /// <summary>
        /// 扩展KKS码
        /// </summary>
        /// <param name="dtNewData">需要扩展KKS的数据</param>
        /// <param name="attName">多个KKS码对应的属性名称(以分号分隔)</param>
        private static void ExKKSCODE(DataTable dtNewData, string attName)
        {
            // Each OpeWaves pass expands the first '~' of every row present at its start; new
            // rows, and codes that still contain '~', are picked up by the next pass. The loop
            // stops when a pass finds no '~' or after 100 passes, whichever comes first.
            bool flag = true;
            int nums = 0;
            while (flag && nums < 100)
            {
                flag = OpeWaves(dtNewData, attName);
                nums++;
            }

            // Alternatives are split only after all ranges are expanded, with the same 100-pass
            // cap.
            flag = true;
            nums = 0;
            while (flag && nums < 100)
            {
                flag = OpeComma(dtNewData, attName);
                nums++;
            }
        }

        /// <summary>
        /// 操作以","分隔的code
        /// </summary>
        private static bool OpeComma(DataTable dtNewData, string attName)
        {
            bool flag = false;
            // The row count is captured before the loop, so rows appended during this pass are not
            // visited until the next pass.
            int dataCount = dtNewData.Rows.Count;
            char chr = ',';
            for (int i = 0; i < dataCount; i++)
            {
                string fCode = dtNewData.Rows[i]["FCode"].ToString();
                if (fCode.Contains(chr.ToString()))
                {
                    // For "10BAA,BAC01" the letters after the last comma up to the first digit are
                    // "BAC" (length 3); the 3 characters before the first comma give fCode2 "BAA",
                    // the text before them fCode1 "10", and the text after "BAC" fCode4 "01". The
                    // row keeps "10BAA01" and a new row "10BAC01" is added. With "10BAA,BAB,BAC01"
                    // the row keeps "10BAA,BAB01", which the next pass splits again.
                    string str3Length = GetStr3Comma(fCode, chr);
                    string fCode2 = GetStr2Comma(fCode, str3Length.Length, chr);
                    string fCode1 = GetStr1Comma(fCode, str3Length.Length, chr);
                    string fCode4 = GetStr4Comma(fCode, str3Length.Length, chr);
                    string tmp2Code = fCode1 + fCode2 + fCode4;
                    string tmpCode = fCode1 + str3Length + fCode4;
                    //对应属性的index
                    int indexCol = dtNewData.Columns.IndexOf("FCode");
                    //存在则对应设值  不存在则添加数据
                    dtNewData.Rows[i][indexCol] = tmp2Code;
                    // ItemArray copies the row's current values, so the new row carries every
                    // other column unchanged and differs only in FCode and the attribute.
                    object[] lastRow = dtNewData.Rows[i].ItemArray;
                    lastRow[indexCol] = tmpCode;
                    //attName属性
                    if (dtNewData.Columns.Contains(attName))
                    {
                        string[] splAttName = dtNewData.Rows[i][attName].ToString().Split(';');
                        int indexAtt = dtNewData.Columns.IndexOf(attName);
                        // lenTmp2 is the number of alternatives left in the row, which is also the
                        // zero-based position of the peeled alternative: attribute "A;B;C" with
                        // "10BAA,BAB,BAC01" gives the new row "C". With too few attribute values
                        // the new row takes the first one.
                        int lenTmp2 = tmp2Code.Split(',').Length;
                        int lenCode = fCode.Split(',').Length;
                        if (splAttName.Length > lenTmp2)
                        {
                            lastRow[indexAtt] = splAttName[lenTmp2];
                        }
                        else
                        {
                            lastRow[indexAtt] = splAttName[0];
                        }

                        // Once the row holds a single code it takes the first attribute value.
                        if (!tmp2Code.Contains(","))
                        {
                            dtNewData.Rows[i][indexAtt] = splAttName[0];
                        }
                    }

                    dtNewData.Rows.Add(lastRow);
                    flag = true;
                }
            }

            return flag;
        }

        /// <summary>
        /// Returns the text after the last comma once the str3Length alternative letters are
        /// skipped.
        /// </summary>
        private static string GetStr4Comma(string code, int str3Length, char chr)
        {
            int startIndex = code.LastIndexOf(chr) + 1 + str3Length;
            int endIndex = code.Length;
            string fCode4 = code.Substring(startIndex, endIndex - startIndex);
            return fCode4;
        }

        /// <summary>
        /// Returns the text before the first alternative, whose length is taken to equal the last
        /// alternative's; with fewer characters before the first comma, Substring throws.
        /// </summary>
        private static string GetStr1Comma(string code, int str3Length, char chr)
        {
            int endIndex = code.IndexOf(chr) - str3Length;
            string fCode1 = code.Substring(0, endIndex);
            return fCode1;
        }

        /// <summary>
        /// Returns from the start of the first alternative up to, but not including, the last
        /// comma, so inner commas stay in it.
        /// </summary>
        private static string GetStr2Comma(string code, int str3Length, char chr)
        {
            int startIndex = code.IndexOf(chr) - str3Length;
            int endIndex = code.LastIndexOf(chr);
            string fCode2 = code.Substring(startIndex, endIndex - startIndex);
            return fCode2;
        }

        /// <summary>
        /// Returns the characters after the last comma up to the first digit, or to the end if none
        /// follows; it is empty when a digit directly follows the comma.
        /// </summary>
        private static string GetStr3Comma(string code, char chr)
        {
            int startIndex2 = code.LastIndexOf(chr) + 1;
            int endIndex2 = code.Length;
            for (int j = startIndex2; j < code.Length; j++)
            {
                string tmpJ = code.Substring(j, 1);
                if (LstNumber.Contains(tmpJ))
                {
                    endIndex2 = j;
                    break;
                }
            }

            string str3Length = code.Substring(startIndex2, endIndex2 - startIndex2);
            return str3Length;
        }

        /// <summary>
        /// 怕错处理(以波浪号'~'分隔)
        /// </summary>
        private static bool OpeWaves(DataTable dtNewData, string attName)
        {
            bool flag = false;
            // As in OpeComma, rows added in this pass wait for the next pass.
            int dataCount = dtNewData.Rows.Count;
            char chr = '~';
            for (int i = 0; i < dataCount; i++)
            {
                string fCode = dtNewData.Rows[i]["FCode"].ToString();
                if (fCode.Contains(chr.ToString()))
                {
                    // For "AB01~05CD" the digits after '~' are "05" (end), the same number of
                    // characters before '~' give "01" (start), the text before that is "AB" and
                    // the text after the end digits is "CD". The loop sets the row to AB01CD and
                    // adds AB02CD through AB05CD, padding each number to the width of the start
                    // string.
                    string str3Length = GetStr3(fCode, chr);
                    string str2Length = GetStr2(fCode, str3Length.Length, chr);
                    string str1  = GetStr1(fCode, str2Length.Length, chr);
                    string str4 = GetStr4(fCode, str3Length.Length, chr);
                    int minStr2;
                    // int.TryParse leaves 0 when a part is not numeric; if the end is below the
                    // start the inner loop does not run and the row is left unchanged.
                    int.TryParse(str2Length, out minStr2);
                    int maxStr2;
                    int.TryParse(str3Length, out maxStr2);

                    int countLen = str2Length.Length;
                    string[] tmpAttName = null;
                    int indexAtt = 0;
                    if (dtNewData.Columns.Contains(attName))
                    {
                        tmpAttName = dtNewData.Rows[i][attName].ToString().Split(';');
                        indexAtt = dtNewData.Columns.IndexOf(attName);
                    }

                    // attIndex hands the ';'-separated attribute values to the generated codes in
                    // order and falls back to the first value once they run out: "P;Q" over three
                    // codes gives P, Q, P.
                    int attIndex = 0;
                    for (int j = minStr2; j <= maxStr2; j++)
                    {
                        string tmpJ = j.ToString().PadLeft(countLen, '0');
                        string fCode2 = str1 + tmpJ + str4;

                        int indexCol = dtNewData.Columns.IndexOf("FCode");
                        // ItemArray is copied on each step, after the first step has already
                        // rewritten this row, so every new row starts from the row's current
                        // values before FCode and the attribute are replaced.
                        object[] lastRow = dtNewData.Rows[i].ItemArray;
                        //存在则对应设值  不存在则添加数据
                        if (j == minStr2)
                        {
                            // The first number of the range reuses the existing row; each later
                            // number becomes a new row.
                            dtNewData.Rows[i][indexCol] = fCode2;
                            if (dtNewData.Columns.Contains(attName))
                            {
                                if (tmpAttName.Length > attIndex)
                                {
                                    dtNewData.Rows[i][indexAtt] = tmpAttName[attIndex++];
                                }
                                else
                                {
                                    dtNewData.Rows[i][indexAtt] = tmpAttName[0];
                                }
                            }
                        }
                        else
                        {
                            lastRow[indexCol] = fCode2;
                            if (dtNewData.Columns.Contains(attName))
                            {
                                if (tmpAttName.Length > attIndex)
                                {
                                    lastRow[indexAtt] = tmpAttName[attIndex++];
                                }
                                else
                                {
                                    lastRow[indexAtt] = tmpAttName[0];
                                }
                            }

                            dtNewData.Rows.Add(lastRow);
                        }

                    }

                    // flag is set even when the range produced no codes, so such a row keeps its
                    // '~' and keeps the outer loop running up to its cap.
                    flag = true;
                }
            }

            return flag;
        }

        /// <summary>
        /// Returns the text after the end number that follows the first '~'.
        /// </summary>
        private static string GetStr4(string code, int str3Length, char chr)
        {
            int startIndex = code.IndexOf(chr) + 1 + str3Length;
            int endIndex = code.Length;
            string fCode4 = code.Substring(startIndex, endIndex - startIndex);
            return fCode4;
        }

        /// <summary>
        /// Returns the text before the start number; with fewer characters before '~' than the
        /// start length, Substring throws.
        /// </summary>
        private static string GetStr1(string code, int str2Length, char chr)
        {
            int endIndex = code.IndexOf(chr) - str2Length;
            string fCode1 = code.Substring(0, endIndex);
            return fCode1;
        }

        private static string GetStr2(string code, int str3Length, char chr)
        {
            // The start number is taken as the same count of characters before '~' as the end
            // number has digits, so both ends of a range must be written with equal width, as in
            // 101~105.
            int startIndex = code.IndexOf(chr) - str3Length;
            int endIndex = code.IndexOf(chr);
            string fCode2 = code.Substring(startIndex, endIndex - startIndex);
            return fCode2;
        }

        /// <summary>
        /// Reads the run of digits right after the first '~'; it is empty when a non-digit follows
        /// it.
        /// </summary>
        private static string GetStr3(string code, char chr)
        {
            int startIndex2 = code.IndexOf(chr) + 1;
            int endIndex = code.Length;
            for (int j = startIndex2; j < code.Length; j++)
            {
                string tmpJ = code.Substring(j, 1);
                if (!LstNumber.Contains(tmpJ))
                {
                    endIndex = j;
                    break;
                }
            }

            string str3Length = code.Substring(startIndex2, endIndex - startIndex2);
            return str3Length;
        }

        /// <summary>
        /// 获取数字
        /// </summary>
        public static List<string> LstNumber
        {
            get
            {
                // Rebuilds the strings "0" to "9" on every read and stores them in _lstNumber; the
                // scans above read this once per character they examine.
                _lstNumber = new List<string>();
                for (int i = 0; i < 10; i++)
                {
                    _lstNumber.Add(i.ToString());
                }

                return _lstNumber;
            }
        }

        private static List<string> _lstNumber;
    }
}
