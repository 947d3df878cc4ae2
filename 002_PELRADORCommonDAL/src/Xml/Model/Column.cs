using System.Drawing;

namespace PELRADOR.Common.DAL.Xml.Model
{
    /// <summary>
    /// 列模型 （列）
    /// </summary>
    public class Column
    {
        /// <summary>
        /// Starts at zero, so columns that never get an Id share the same value.
        /// </summary>
        private int _id = 0;

        /// <summary>
        /// 是否允许排序
        /// </summary>
        private bool sortable;

        /// <summary>
        /// 是否使用默认样式
        /// </summary>
        private bool defaultStyle;

        /// <summary>
        /// 列头列名 
        /// </summary>
        private string headerText;

        /// <summary>
        /// 列背景色 
        /// </summary>
        private int backColor;

        /// <summary>
        /// 字体大小
        /// </summary>
        private int fontSize;

        /// <summary>
        /// 列宽
        /// </summary>
        private int width;

        /// <summary>
        /// 数据库字段名
        /// </summary>
        private string fieldName;

        /// <summary>
        /// 是否可见
        /// </summary>
        private bool isVisibly;

        /// <summary>
        /// 是否只读
        /// </summary>
        private bool isReadOnly;

        /// <summary>
        /// 列显示顺序index
        /// </summary>
        private int displayIndex;

        /// <summary>
        /// 是否锁定
        /// </summary>
        private bool isFrozen;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// 是否允许排序
        /// </summary>
        public bool Sortable
        {
            get { return sortable; }
            set { sortable = value; }
        }

        /// <summary>
        /// 是否使用默认样式
        /// </summary>
        public bool DefaultStyle
        {
            get { return defaultStyle; }
            set { defaultStyle = value; }
        }

        /// <summary>
        /// 列头列名 
        /// </summary>
        public string HeaderText
        {
            get { return headerText; }
            set { headerText = value; }
        }

        /// <summary>
        /// 列背景色 
        /// </summary>
        public Color BackColor
        {
            // Stored as an ARGB int, so an unset value reads back as transparent black.
            get { return Color.FromArgb(backColor); }
            set { backColor = value.ToArgb(); }
        }

        /// <summary>
        /// 字体大小
        /// </summary>
        public int FontSize
        {
            get { return fontSize; }
            set { fontSize = value; }
        }

        /// <summary>
        /// 列宽
        /// </summary>
        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        /// <summary>
        /// 数据库字段名
        /// </summary>
        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; }
        }

        /// <summary>
        /// 是否可见
        /// </summary>
        public bool IsVisibly
        {
            get { return isVisibly; }
            set { isVisibly = value; }
        }

        /// <summary>
        /// 是否只读
        /// </summary>
        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set { isReadOnly = value; }
        }

        /// <summary>
        /// 列显示顺序index
        /// </summary>
        public int DisplayIndex
        {
            // Keeps the column order apart from the order of the Columns list.
            get { return displayIndex; }
            set { displayIndex = value; }
        }

        /// <summary>
        /// 是否锁定
        /// </summary>
        public bool IsFrozen
        {
            get { return isFrozen; }
            set { isFrozen = value; }
        }

    }
}
