/*
 * Loads and saves grid display settings kept in one XML file per grid under the setup path's
 * Config\DgConfig folder. XMLGridConfig reads the shared Common values and passes column reading
 * to XMLGridConfigColumn, which loads its own copy of the same file. When saving, XMLGridConfig
 * hands its own document to XMLGridConfigColumn so every column update lands in the one document
 * it saves. XML columns whose FieldName matches no supplied column are removed before that single
 * Save. New columns are made by cloning the first existing Column node, so the file needs at least
 * one Column.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using PELRADOR.Common.DAL.Xml.Model;

namespace PELRADOR.Common.DAL.Xml
{
    /// <summary>
    /// Holds one loaded grid file; the constructor loads it at once, so a missing or malformed file
    /// fails at construction.
    /// </summary>
    public class XMLGridConfig
    {
        private String fileName;
        System.Xml.XmlDocument xmlDoc = null;

        public XMLGridConfig(string gridName)
        {
            string path = LoginInfo.SetupPath;

            // For grid "Orders" this gives SetupPath + Config\DgConfig\Orders.xml; SetupPath is
            // joined directly, so it must end with a path separator.
            this.fileName = path + "Config\\DgConfig\\" + gridName + ".xml";
            this.xmlDoc = new XmlDocument();
            this.xmlDoc.Load(this.fileName);
        }

        /// <summary>
        /// Returns null when Common is absent; otherwise each child read below must exist, because
        /// a missing one makes SelectSingleNode return null and the InnerText read throw.
        /// </summary>
        public PELRADOR.Common.DAL.Xml.Model.GridConfigModel GetGridConfig(string gridName)
        {
            string commonPath = "/GridConfig/Common";
            XmlNode commonNode = this.xmlDoc.SelectSingleNode(commonPath);
            if (commonNode == null)
            {
                return null;
            }

            GridConfigModel gridConfig = new GridConfigModel();
            gridConfig.DefaultStyle = Convert.ToBoolean(commonNode.SelectSingleNode("DefaultStyle").InnerText);
            // Colors are stored as a signed 32-bit ARGB integer, the inverse of the ToArgb write
            // in SetGridConfig; opaque red, for example, is stored as -65536.
            gridConfig.HeaderBackColor = Color.FromArgb(Convert.ToInt32(commonNode.SelectSingleNode("HeaderBackColor").InnerText));
            gridConfig.HeaderHeight = Convert.ToInt32(commonNode.SelectSingleNode("HeaderHeight").InnerText);
            gridConfig.RowHeight = Convert.ToInt32(commonNode.SelectSingleNode("RowHeight").InnerText);
            gridConfig.RowHeaderWidth = Convert.ToInt32(commonNode.SelectSingleNode("RowHeaderWidth").InnerText);

            // Columns are read from a second load of the file on disk, not from this.xmlDoc.
            XMLGridConfigColumn columnConfig = new XMLGridConfigColumn(gridName);
            gridConfig.Columns = columnConfig.GetColumnConfig(gridName);

            return gridConfig;
        }

        /// <summary>
        /// Returns false without writing when Common is missing; otherwise it rewrites Common,
        /// upserts each supplied column, removes stale columns, saves and returns true.
        /// </summary>
        public bool SetGridConfig(string gridName, PELRADOR.Common.DAL.Xml.Model.GridConfigModel gridConfig)
        {
            string commonPath = "/GridConfig/Common";
            XmlNode commonNode = this.xmlDoc.SelectSingleNode(commonPath);
            if (commonNode == null)
            {
                return false;
            }

            commonNode.SelectSingleNode("DefaultStyle").InnerText = gridConfig.DefaultStyle.ToString();
            commonNode.SelectSingleNode("HeaderBackColor").InnerText = gridConfig.HeaderBackColor.ToArgb().ToString();
            commonNode.SelectSingleNode("HeaderHeight").InnerText = gridConfig.HeaderHeight.ToString();
            commonNode.SelectSingleNode("RowHeight").InnerText = gridConfig.RowHeight.ToString();
            commonNode.SelectSingleNode("RowHeaderWidth").InnerText = gridConfig.RowHeaderWidth.ToString();

            //向xml中添加列配置
            string colPath = "/GridConfig/Column";
            XmlNodeList colCollection = this.xmlDoc.SelectNodes(colPath);
            List<string> deleteFields = new List<string>();//需要删除的列名称
            // A null column list counts as empty, which marks every existing XML column for
            // deletion.
            var columns = gridConfig.Columns ?? new List<Column>();
            foreach (XmlNode col in colCollection)
            {
                // The counter ends equal to columns.Count only when no supplied column has this
                // FieldName; with supplied A and B and XML column C it reaches 2, so C is marked.
                int _boolean = 0;
                string fieldName = col.SelectSingleNode("FieldName").InnerText;
                foreach (Column column in columns)
                {
                    if (column.FieldName == fieldName)
                    {
                        break;
                    }
                    _boolean++;
                }
                if (_boolean == columns.Count)
                {
                    deleteFields.Add(fieldName);
                }
            }
            // SetColumnConfig is given this.xmlDoc, so its changes go into the document saved
            // below, not the helper's own copy.
            XMLGridConfigColumn columnConfig = new XMLGridConfigColumn(gridName);
            foreach (Column column in columns)
            {
                columnConfig.SetColumnConfig(gridName, column, this.xmlDoc);
            }
            //删除列
            string gconfigPath = "/GridConfig";
            XmlNode gconfigRoot = this.xmlDoc.SelectSingleNode(gconfigPath);
            // Deletion runs after the upserts so the first Column node is still there as a clone
            // template when new columns are appended.
            foreach (string field in deleteFields)
            {
                XmlNode _deletenode = XMLGridConfigColumn.FindColumnNode(this.xmlDoc, field);
                gconfigRoot.RemoveChild(_deletenode);
            }
            // Saved once, after all changes, overwriting the file the constructor loaded.
            this.xmlDoc.Save(this.fileName);
            return true;
        }
    }

    /// <summary>
    /// Reads column entries from its own loaded copy of the grid file and updates column nodes in
    /// whatever document the caller passes.
    /// </summary>
    class XMLGridConfigColumn
    {
        private String fileName;
        System.Xml.XmlDocument xmlDoc = null;

        /// <summary>
        /// 初始化文件xml的内容
        /// </summary>
        /// <param name="gridName">要打开的文件名</param>
        internal XMLGridConfigColumn(string gridName)
        {
            string path = LoginInfo.SetupPath;

            this.fileName = path + "Config\\DgConfig\\" + gridName + ".xml";
            this.xmlDoc = new XmlDocument();
            this.xmlDoc.Load(this.fileName);
        }

        /// <summary>
        /// Linear scan returning the first Column whose FieldName text matches exactly and
        /// case-sensitively; null when none matches.
        /// </summary>
        internal static XmlNode FindColumnNode(System.Xml.XmlDocument xmlDocument, string fieldName)
        {
            foreach (XmlNode node in xmlDocument.SelectNodes("/GridConfig/Column"))
            {
                XmlNode fieldNode = node.SelectSingleNode("FieldName");
                if (fieldNode != null && fieldNode.InnerText == fieldName)
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null rather than an empty list when there are no Column nodes; columns come back
        /// in document order, not by DisplayIndex, and gridName is not used.
        /// </summary>
        internal List<Column> GetColumnConfig(string gridName)
        {
            string colsPath = "/GridConfig/Column";
            XmlNodeList colList = this.xmlDoc.SelectNodes(colsPath);
            List<Column> columnList = null;
            if (colList.Count > 0)
            {
                columnList = new List<Column>();
            }
            else
            {
                return null;
            }

            foreach (XmlNode col in colList)
            {
                Column column = new Column();
                column = new Column();
                column.DefaultStyle = Convert.ToBoolean(col.SelectSingleNode("DefaultStyle").InnerText);
                column.HeaderText = col.SelectSingleNode("HeaderText").InnerText;
                column.BackColor = Color.FromArgb(Convert.ToInt32(col.SelectSingleNode("BackColor").InnerText));
                column.FontSize = Convert.ToInt32(col.SelectSingleNode("FontSize").InnerText);
                column.Width = Convert.ToInt32(col.SelectSingleNode("Width").InnerText);
                column.FieldName = col.SelectSingleNode("FieldName").InnerText;
                // The file's element names are IsVisible and IsReadonly, which differ from the
                // property names; SetColumnConfig writes the same element names.
                column.IsVisibly = Convert.ToBoolean(col.SelectSingleNode("IsVisible").InnerText);
                column.IsReadOnly = Convert.ToBoolean(col.SelectSingleNode("IsReadonly").InnerText);
                column.Sortable = Convert.ToBoolean(col.SelectSingleNode("Sortable").InnerText);
                column.DisplayIndex = Convert.ToInt32(col.SelectSingleNode("DisplayIndex").InnerText);
                column.IsFrozen = Convert.ToBoolean(col.SelectSingleNode("IsFrozen").InnerText);
                columnList.Add(column);
            }
            return columnList;
        }

        /// <summary>
        /// Updates the matching column in xmlDocument or appends a new one; gridName is not used
        /// and the result is always true.
        /// </summary>
        internal bool SetColumnConfig(string gridName, Column column, System.Xml.XmlDocument xmlDocument)
        {
            XmlNode colNode = FindColumnNode(xmlDocument, column.FieldName);
            if (colNode == null)
            {
                string pathpath = "/GridConfig/Column";
                XmlNodeList nodelist = xmlDocument.SelectNodes(pathpath);
                // Clone is deep, so the new node carries every child element set below; this
                // throws if the document has no Column node.
                XmlNode insertNode = nodelist[0].Clone();
                XmlElement insertElement = (XmlElement)insertNode;
                insertElement.SetAttribute("id", nodelist.Count.ToString());
                colNode = insertNode;
                string path = "/GridConfig";
                XmlNode root = xmlDocument.SelectSingleNode(path);
                // A new column is appended at the end of the root, after the existing Column
                // nodes.
                root.AppendChild(colNode);
            }
            // Replaces the id, including the provisional one given to a new node, with the model's
            // Id.
            colNode.Attributes["id"].Value = column.Id.ToString();
            colNode.SelectSingleNode("DefaultStyle").InnerText = column.DefaultStyle.ToString();
            colNode.SelectSingleNode("HeaderText").InnerText = column.HeaderText.ToString();
            colNode.SelectSingleNode("BackColor").InnerText = column.BackColor.ToArgb().ToString();
            colNode.SelectSingleNode("FontSize").InnerText = column.FontSize.ToString();
            colNode.SelectSingleNode("Width").InnerText = column.Width.ToString();
            colNode.SelectSingleNode("IsVisible").InnerText = column.IsVisibly.ToString();
            colNode.SelectSingleNode("IsReadonly").InnerText = column.IsReadOnly.ToString();
            colNode.SelectSingleNode("Sortable").InnerText = column.Sortable.ToString();
            colNode.SelectSingleNode("IsFrozen").InnerText = column.IsFrozen.ToString();
            colNode.SelectSingleNode("DisplayIndex").InnerText = column.DisplayIndex.ToString();
            // For a found node FieldName already matches; for a clone this replaces the template's
            // value.
            colNode.SelectSingleNode("FieldName").InnerText = column.FieldName;
            return true;
        }
    }
}
