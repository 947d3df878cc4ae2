/*
 * Loads an XML file that maps database tables and fields to Excel columns, grouped by project and
 * Excel type, and lets callers read one mapping or replace it. The constructor picks and loads the
 * file, and both public methods share the resulting XmlDocument. InsertExcelType edits the
 * document in memory and saves it back to the same path. CreatExcelType writes the Table/Column
 * layout that GetExcelMatchField reads back.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using PELRADOR.Common.DAL.Xml.Model;

namespace PELRADOR.Common.DAL {
    public class ExcelMatchInfo {
        private string fileName; //获取或设置Excel配置文件名
        private XmlDocument xmlDoc = null; //记录Excel配置文件的XmlDocument对象

        /// <summary>
        /// 构造函数
        /// </summary>
        public ExcelMatchInfo() {
            string programPath = LoginInfo.SetupPath;
            if (programPath.EndsWith("\\") == false) programPath += "\\";

            // A LoginInfo.proCodeRule containing "KKS" selects ExcelMatchConfig.xml and anything
            // else selects ExcelMatchConfig_IEC.xml, both under Config in the setup folder.
            if (LoginInfo.proCodeRule.Contains("KKS")) {
                fileName = programPath + "Config\\ExcelMatchConfig.xml";
            } else {
                fileName = programPath + "Config\\ExcelMatchConfig_IEC.xml";
            }
            xmlDoc = new XmlDocument();
            // With no XmlResolver, external DTDs and entities are not fetched while loading; Load
            // throws if the file is missing or malformed.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(fileName);
        }

        /// <summary>
        /// 返回各表字段与Excel列的对应关系
        /// </summary>
        /// <returns>表名与字段列表的字典</returns>
        public Dictionary<string, List<ExcelMatchField>> GetExcelMatchField(string project,string excelType) {
            // Returns null when the project or Excel type is absent. Otherwise each ExcelType
            // child becomes a key named by its name attribute, with one ExcelMatchField per
            // grandchild read from FieldName, ExcelColumnIndex and ExcelColumnName. A missing
            // element or non-integer index throws, as do two tables with the same name.
            string strXPath = @"Projects/Project [@name=""" + project + @"""]/ExcelType [@name=""" + excelType + @"""]";
            XmlNode root = xmlDoc.SelectSingleNode(strXPath);

            if (root == null) return null;
            ExcelMatchField field = null;
            Dictionary<string, List<ExcelMatchField>> dictField = new Dictionary<string, List<ExcelMatchField>>();

            foreach (XmlNode node in root) {
                List<ExcelMatchField> lstField = new List<ExcelMatchField>();
                foreach (XmlNode node1 in node) {
                    field = new ExcelMatchField();
                    field.FieldName = node1.SelectSingleNode("FieldName").InnerText;
                    field.ExcelColumnIndex = Convert.ToInt32(node1.SelectSingleNode("ExcelColumnIndex").InnerText);
                    field.ExcelColumnName = node1.SelectSingleNode("ExcelColumnName").InnerText;

                    lstField.Add(field);
                }
                dictField.Add(node.Attributes["name"].InnerXml, lstField);
            }

            return dictField;
        }

        public void InsertExcelType(string project, string excelType,Dictionary<string,List<ExcelMatchField>> dictModel) {
            // Replaces or adds a mapping. A missing Project is created under the root Projects
            // element; otherwise a same-named ExcelType is removed first, so the rebuilt one ends
            // up last among its siblings. Both branches save the file at once.
            string strXPath = @"Projects/Project [@name=""" + project + @"""]";
            XmlNode root = xmlDoc.SelectSingleNode(strXPath);
            XmlElement element = null;

            if (root == null) {
                XmlElement e1;
                e1 = xmlDoc.CreateElement("Project");
                e1.SetAttribute("name", project);

                element = CreatExcelType(excelType, dictModel);
                e1.AppendChild(element);
                XmlNode x1 = xmlDoc.SelectSingleNode("Projects");
                x1.AppendChild(e1);
                xmlDoc.Save(fileName);
            } else {
                strXPath += @"/ExcelType [@name=""" + excelType + @"""]";
                XmlNode node = xmlDoc.SelectSingleNode(strXPath);
                if (node != null) {
                    root.RemoveChild(node);
                }
                element = CreatExcelType(excelType, dictModel);
                root.AppendChild(element);
                xmlDoc.Save(fileName);
            }
        }

        private XmlElement CreatExcelType(string excelType, Dictionary<string, List<ExcelMatchField>> dictModel) {
            XmlElement newEle1 = xmlDoc.CreateElement("ExcelType");
            newEle1.SetAttribute("name", excelType);

            XmlElement element = null;
            XmlElement newEle2 = null;
            XmlElement newEle3 = null;
            XmlElement newEle4 = null;
            XmlElement newEle5 = null;

            foreach (string key in dictModel.Keys) {
                element = xmlDoc.CreateElement("Table");
                element.SetAttribute("name", key);

                int i = 0;
                List<ExcelMatchField> lstField = dictModel[key];

                foreach (ExcelMatchField field in lstField) {
                    newEle2 = xmlDoc.CreateElement("Column");
                    // Column ids restart at 0 in each table; GetExcelMatchField never reads them
                    // and relies on element order instead.
                    newEle2.SetAttribute("id", (i++).ToString());

                    newEle3 = xmlDoc.CreateElement("FieldName");
                    newEle3.InnerText = field.FieldName;

                    newEle4 = xmlDoc.CreateElement("ExcelColumnIndex");
                    newEle4.InnerText = System.Convert.ToString(field.ExcelColumnIndex);

                    newEle5 = xmlDoc.CreateElement("ExcelColumnName");
                    newEle5.InnerText = field.ExcelColumnName;

                    newEle2.AppendChild(newEle3);
                    newEle2.AppendChild(newEle4);
                    newEle2.AppendChild(newEle5);
                    element.AppendChild(newEle2);
                }
                newEle1.AppendChild(element);
            }

            return newEle1;
        }
    }
}
