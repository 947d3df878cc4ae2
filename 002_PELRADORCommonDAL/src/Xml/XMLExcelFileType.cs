/*
 * Looks up, in the Excel template configuration file, the template names and handler class names
 * listed under one FileType, reading the file afresh on each call.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace PELRADOR.Common.DAL.Xml
{
  public  class XMLExcelFileType
    {
      private string xmlFilePath = string.Empty;
      public XMLExcelFileType()
      {
          string path = LoginInfo.SetupPath ;

          // Adds the separator only when it is missing, so C:\App and C:\App\ both give
          // C:\App\Config\ExcelFileConfig.xml.
          if (!path.EndsWith("\\"))
              path = path + "\\";
              path = path + "Config\\ExcelFileConfig.xml";   
          xmlFilePath = path;
      }

        public XMLExcelFileType(string filePath)
        {
          xmlFilePath = filePath;
        }

        #region 获得Excel模板名称及对应处理类名

      /// <summary>
      /// 获得Excel模板名称及对应处理类名
      /// </summary>
      /// <param name="fileType">xml文件里某个类新</param>
      /// <returns></returns>
      public Dictionary<string, string> GetFileType(string fileType)
        {
          // A missing file shows an information box, not a warning, and returns null.
          if (!File.Exists(xmlFilePath))
          {
              ShowMgr.SInfor("指定位置文件不存在，请检查！");
              return null;
          }

          Dictionary<string, string> dic = new Dictionary<string, string>();
          try
          {
              XmlDocument xmlDoc = new XmlDocument();
              xmlDoc.XmlResolver = null;
              xmlDoc.Load(xmlFilePath);

              XmlNodeList nodes = xmlDoc.SelectNodes(@"/FileTypes/FileType[@name=""" + fileType + @"""]/ExcelType");
              foreach (XmlNode xn in nodes)
              {
                  string excelName = System.Convert.ToString(xn.SelectSingleNode("Name").InnerText);
                  string className = System.Convert.ToString(xn.SelectSingleNode("ClassName").InnerText);

                  // A repeated Name, or an ExcelType lacking Name or ClassName, throws here and
                  // the method returns null instead of a partial dictionary.
                  dic.Add(excelName, className);
              }

              return dic;
          }
          catch (Exception ex)
          {
              ShowMgr.ShowExMessage("读取XML文件过程中出现未知错误。", ex.ToString());
              return null;
          }
        }
      #endregion
    }
}
