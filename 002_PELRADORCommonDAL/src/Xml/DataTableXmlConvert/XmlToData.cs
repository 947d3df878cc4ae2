/*
 * Loads an XML file into a new DataSet and returns its first table; a file that yields no table
 * makes Tables[0] throw.
 */
using System.Data;

namespace PELRADOR.Common.DAL.Xml.DataTableXmlConvert
{
    /// <summary>
    /// xml文件转为数据表
    /// </summary>
    public class XmlToData
    {
        /// <summary>
        /// 读取xml文件中的第一个表（有架构时按架构的列类型）
        /// </summary>
        public static DataTable CXmlToDataTable(string path)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(path);
            return ds.Tables[0];
        }
    }
}
