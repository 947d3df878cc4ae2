/*
 * Reads or writes the text of one XML node chosen by an XPath, in the file given to the
 * constructor, reloading the file on every call.
 */
using System;
using System.Windows;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;

namespace PELRADOR.Common.DAL.Xml
{
  public  class XMLCommonManager
    {
        private string xmlFileName = string.Empty;

        public XMLCommonManager(string filePath)
        {
            xmlFileName = filePath;
        }

        #region 读取指定节点值

        /// <summary>
        /// 读取指定节点值
        /// </summary>
        /// <param name="xPath">节点路径</param>
        /// <returns></returns>
        public string GetConfigValue(string xPath)
        {
            if (!File.Exists(xmlFileName))
            {
                ShowMgr.SInfor("指定位置文件不存在，请检查！");
                return string.Empty;
            }

            try
            {
                XmlDocument xmlDoc = new XmlDocument(); //建立XML文档对象
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(xmlFileName);   //加载XML文档
                XmlNodeList xnl = xmlDoc.SelectNodes(xPath);  //选择路径节点
                // Only nodes whose name equals the last path step count. "/Config/Db/Server" looks
                // for Server, while "/A/B[@id='1']" yields "B[@id='1']", matches nothing and
                // returns an empty string.
                string nodeName = xPath.Substring(xPath.LastIndexOf("/") + 1);//节点名称
                foreach (XmlNode xn in xnl)
                {
                    //当节点名称与路径一致的时候
                    if (xn.Name == nodeName)
                    {
                        // The first matching node wins; later matches are ignored.
                        return xn.InnerText; 
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMgr.ShowExMessage("读取XML文件过程中出现未知错误。", ex.ToString());
            }
            // An empty result may mean no match, a failed load or a node whose text is empty.
            return string.Empty;
        }


        #endregion

        #region 设置节点值代码

        public bool SetConfigValue(string xPath, string value)
        {
            if (!File.Exists(xmlFileName))
            {
                ShowMgr.SInfor("指定位置文件不存在，请检查！");
                return false;
            }
	        try
	        {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(xmlFileName);
                XmlNodeList xnl = xmlDoc.SelectNodes(xPath);
                string nodeName = xPath.Substring(xPath.LastIndexOf("/") + 1);//节点名称

                foreach (XmlNode xn in xnl)
                {
                    if (xn.Name == nodeName)
                    {
                        // Only the first matching node changes, and the file is saved at once;
                        // setting InnerText replaces any child elements that node had.
                        xn.InnerText = value; 
                        xmlDoc.Save(xmlFileName);
                        return true;
                    }
                }
	        }
	        catch (Exception ex)
	        {
                ShowMgr.ShowExMessage("写入XML文件过程中出现未知错误。", ex.ToString());
	        }
            // False covers a missing match as well as a failed load or save.
            return false;
        }
        #endregion


    }
}
