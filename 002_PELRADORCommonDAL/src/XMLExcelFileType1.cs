/*
 * Reads and edits an XML file that maps Excel template names to handler class names. Entries are
 * grouped under FileType elements with a name attribute, and each FileType holds ExcelType
 * children with Name and ClassName. Each method reloads the file from disk, so no state is kept
 * between calls apart from the path chosen by the constructor. The editing methods save straight
 * back to that path. A missing file is reported with a message and a null or false result, and any
 * other failure goes through ShowMgr.ShowExMessage with the same kind of result.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using System.IO;

namespace PELRADOR.Common.DAL
{
  public  class XMLExcelFileType1
    {
      private string xmlFilePath = string.Empty;
      public XMLExcelFileType1()
      {
          // SetupPath is joined as it stands, so it must end with a backslash: C:\App\ gives
          // C:\App\Config\ExcelFileConfig.xml.
          string path = LoginInfo.SetupPath ;
          path = path + "Config\\ExcelFileConfig.xml";   
          xmlFilePath = path;
      }

        /// <summary>
        /// Uses the given path unchanged; the file's existence is only checked when a method runs.
        /// </summary>
        public XMLExcelFileType1(string filePath)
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
          if (!File.Exists(xmlFilePath))
          {
              ShowMgr.SException("指定位置文件不存在，请检查！");
              return null;
          }

          Dictionary<string, string> dic = new Dictionary<string, string>();
          try
          {
              XmlDocument xmlDoc = new XmlDocument();
              // With no resolver, external DTDs and entities are not fetched while loading.
              xmlDoc.XmlResolver = null;
              xmlDoc.Load(xmlFilePath);

              // Selects the ExcelType children of the FileType whose name attribute equals
              // fileType; an unknown type gives an empty dictionary, not null.
              XmlNodeList nodes = xmlDoc.SelectNodes(@"/FileTypes/FileType[@name=""" + fileType + @"""]/ExcelType");
              foreach (XmlNode xn in nodes)
              {
                  string excelName = System.Convert.ToString(xn.SelectSingleNode("Name").InnerText);
                  string className = System.Convert.ToString(xn.SelectSingleNode("ClassName").InnerText);

                  // A repeated Name under one type makes Add throw, and so does an ExcelType
                  // missing its Name or ClassName child; either way the catch returns null.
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

      #region 读取ExceFile.xml 文件，返回所有Excel模板（"文件名称","模板文件类型"）信息
        public DataTable GetExcelFile()
        {
            if (!File.Exists(xmlFilePath))
            {
                ShowMgr.SException("指定位置文件不存在，请检查！");
                return null;
            }

            DataTable dt = new DataTable();
            // Each row pairs a template name with the name of the FileType that holds it.
            dt.Columns.Add("文件名称", typeof(string));
            dt.Columns.Add("模板文件类型", typeof(string));

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(xmlFilePath);

                XmlNodeList xnListFileType = xmlDoc.SelectNodes(@"/FileTypes/FileType");
                foreach (XmlNode xnFileType in xnListFileType)
                {
                    string fileType = System.Convert.ToString(xnFileType.Attributes["name"].Value);

                    // Re-queries from the document root by name instead of using xnFileType's own
                    // children. A FileType without a name attribute throws, and the whole call
                    // returns null.
                    XmlNodeList nodes = xmlDoc.SelectNodes(@"/FileTypes/FileType[@name=""" + fileType + @"""]/ExcelType");
                    foreach (XmlNode xn in nodes)
                    {
                        string excelName = System.Convert.ToString(xn.SelectSingleNode("Name").InnerText);
                        string className = System.Convert.ToString(xn.SelectSingleNode("ClassName").InnerText);

                        // Entries named 通用格式 are left out of the table, though GetFileType still
                        // returns them.
                        if (excelName != "通用格式")
                        {
                            DataRow dr = dt.NewRow();
                            dr["文件名称"] = excelName;
                            dr["模板文件类型"] = fileType;
                            dt.Rows.Add(dr);
                        }
                    }
                }

                return dt;
            }
            catch (Exception ex)
            {
                ShowMgr.ShowExMessage("读取XML文件过程中出现未知错误。", ex.ToString());
                return null;
            }
        }
      #endregion

      #region 在ExceFile.xml 文件中，添加excel文件
      public   bool AddExcelType(string fileName, string fileType, string className)
      {
          if (!File.Exists(xmlFilePath))
          {
              ShowMgr.SException("指定位置文件不存在，请检查！");
              return false;
          }

          try
          {
              XmlDocument xmlDoc = new XmlDocument();
              xmlDoc.XmlResolver = null;
              xmlDoc.Load(xmlFilePath);

              //根据名称,获得模板类型节点
              XmlNode nodeFileType = xmlDoc.SelectSingleNode(@"/FileTypes/FileType[@name=""" + fileType + @"""]"); //节点
              // If no FileType has the given name, nodeFileType is null, the append throws and the
              // method returns false without saving.
              XmlElement eExcelType = xmlDoc.CreateElement("ExcelType");//创建节点
              nodeFileType.AppendChild(eExcelType);
              //添加名称节点
              XmlElement eName = xmlDoc.CreateElement("Name");
              XmlElement eClassName = xmlDoc.CreateElement("ClassName");
              eExcelType.AppendChild(eName);
              eExcelType.AppendChild(eClassName);

              // No check is made for an existing Name; a repeat under the same type later makes
              // GetFileType return null for that type.
              eName.InnerText = fileName;
              eClassName.InnerText = className;

              // The file is rewritten only after both child elements are in place.
              xmlDoc.Save(xmlFilePath);
              return true;
          }
          catch (Exception ex)
          {
              ShowMgr.ShowExMessage("添加XML节点过程中出现未知错误。", ex.ToString());
              return false;
          }
      }

      #endregion

      #region 删除ExceFile.xml 文件中，指定excel文件
      public bool DeleteExcelType(string excelName, string fileType)
      {
          if (!File.Exists(xmlFilePath))
          {
              ShowMgr.SException("指定位置文件不存在，请检查！");
              return false;
          }
          
          try
          {
              XmlDocument xmlDoc = new XmlDocument();
              xmlDoc.XmlResolver = null;
              xmlDoc.Load(xmlFilePath);

              // An unknown fileType makes SelectSingleNode return null and the call return false.
              // Otherwise each ExcelType's children are searched for a Name whose text equals
              // excelName.
              XmlNodeList fileTypes =xmlDoc.SelectSingleNode(@"/FileTypes/FileType[@name=""" + fileType + @"""]").ChildNodes;
              foreach (XmlNode xnTemp in fileTypes)
              {
                  foreach (XmlNode xnExcel in xnTemp.ChildNodes)
                  {
                      if (xnExcel.Name == "Name")
                      {
                          if (xnExcel.InnerText == excelName)
                          {
                              // Removes the whole ExcelType, Name and ClassName together, from its
                              // FileType.
                              xnTemp.ParentNode.RemoveChild(xnTemp); 
                          }
                      }
                  }
              }
              // Saves and returns true whether or not anything was removed.
              xmlDoc.Save(xmlFilePath);
              return true;
          }
          catch (Exception ex)
          {
              ShowMgr.ShowExMessage("删除XML节点过程中出现未知错误。", ex.ToString());
              return false;
          }
      }

      #endregion
    }
}
