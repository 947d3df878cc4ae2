/*
 * Writes a small typed table into the setup folder's rule config file, reads it back through the
 * config property, and compares rows, values and column types before deleting the file.
 */
using System;
using System.Data;
using System.IO;
using PELRADOR.Common.DAL;
using PELRADOR.Common.DAL.Xml.DataTableXmlConvert;
using Xunit;

namespace PELRADOR.Tests.DAL
{
    public class XmlConvertTests
    {
        // A table written by DataToXml as Config\CommonSerialRule.xml comes back through ConfigInfo.DtSerialRule
        // (XmlToData) with its rows and column types.
        [Fact]
        public void SerialRuleTableRoundTrip()
        {
            DataTable dt = new DataTable("Rule");
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Len", typeof(int));
            dt.Columns.Add("Date", typeof(DateTime));
            dt.Rows.Add("KKS", 4, new DateTime(2024, 5, 6));
            // This name holds XML markup characters, so it must come back unchanged rather than be
            // read as markup.
            dt.Rows.Add("<&>", 12, new DateTime(2020, 1, 2));
            // Backslashes become forward slashes, and the file name is appended with no separator,
            // so SetupPath must already end in one.
            string file = LoginInfo.SetupPath.Replace('\\', '/') + "Config/CommonSerialRule.xml";
            try
            {
                DataToXml.CDataToXmlFile(dt, file);
                DataTable back = ConfigInfo.DtSerialRule;
                Assert.Equal(2, back.Rows.Count);
                // Checking the column type shows the int type survived the round trip, not just
                // the text of the values.
                Assert.Equal(typeof(int), back.Columns["Len"].DataType);
                Assert.Equal("<&>", back.Rows[1]["Name"]);
                Assert.Equal(12, back.Rows[1]["Len"]);
                Assert.Equal(new DateTime(2024, 5, 6), back.Rows[0]["Date"]);
            }
            finally
            {
                // The file is deleted even when an assertion fails, so no stale rule file is left
                // behind.
                File.Delete(file);
            }
        }
    }
}
