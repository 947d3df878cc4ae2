/*
 * Writes a DataTable to an XML file with its schema included, so that reading it back can restore
 * the column types.
 */
using System.Data;

namespace PELRADOR.Common.DAL.Xml.DataTableXmlConvert
{
    /// <summary>
    /// 数据表转为xml文件
    /// </summary>
    public class DataToXml
    {
        /// <summary>
        /// 将数据表连同架构写入xml文件
        /// </summary>
        public static void CDataToXmlFile(DataTable dt, string path)
        {
            dt.WriteXml(path, XmlWriteMode.WriteSchema);
        }
    }
}
