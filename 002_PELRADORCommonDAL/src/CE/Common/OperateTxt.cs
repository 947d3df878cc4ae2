/*
 * Static helpers that write a list of lines or a single string to a text file, either appending or
 * overwriting, and read a text file back as a list of lines.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace CE.Common
{
    public class OperateTxt
    {
        #region 写txt文档
        public static void WirteTxt(string filePath, bool isAppend, List<string> lstWrong)
        {
            // Lines are written with Encoding.Default, the same encoding ReadTxt uses, while the
            // string overload below writes GB2312 instead.
            StreamWriter writer = new StreamWriter(filePath, isAppend, Encoding.Default);
            foreach (string str in lstWrong)
            {
                writer.WriteLine(str);
            }
            writer.Close();
        }

        public static void WirteTxt(string filePath, bool isAppend, string strMsg)
        {
            StreamWriter writer = new StreamWriter(filePath, isAppend, Encoding.GetEncoding("GB2312"));
            // Write adds no line break, so appended messages run together unless strMsg carries
            // its own.
            writer.Write(strMsg);
            writer.Close();
        }

        public static List<string> ReadTxt(string filePath, bool isAppend)
        {
            StreamReader reader = new StreamReader(filePath, Encoding.Default);
            string str = string.Empty;
            List<string> lstStr = new List<string>();
            // ReadLine returns null only at end of file, so empty lines are kept as empty strings.
            while ((str = reader.ReadLine()) != null)
            {
                lstStr.Add(str);
            }
            reader.Close();

            return lstStr;
        }
        #endregion
    }
}
