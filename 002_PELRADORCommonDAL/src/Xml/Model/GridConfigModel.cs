using System.Collections.Generic;
using System.Drawing;


namespace PELRADOR.Common.DAL.Xml.Model
{
    /// <summary>
    /// 列表 处理参数 模型
    /// </summary>
    public class GridConfigModel
    {
        /// <summary>
        /// 是否使用默认样式
        /// </summary>
        private bool defaultStyle;

        /// <summary>
        /// 表头背景色
        /// </summary>
        private int headerBackColor;

        /// <summary>
        /// 表头高度
        /// </summary>
        private int headerHeight;

        /// <summary>
        /// 行高 
        /// </summary>
        private int rowHeight;

        /// <summary>
        /// 行头宽度
        /// </summary>
        private int rowHeaderWidth;

        /// <summary>
        /// 列模型集合
        /// </summary>
        private List<Column> columns;

            /// <summary>
        /// 是否使用默认样式
        /// </summary>
        public bool DefaultStyle
        {
            get { return defaultStyle; }
            set { defaultStyle = value; }
        }

        /// <summary>
        /// 表头背景色
        /// </summary>
        public Color HeaderBackColor
        {
            // The color is kept as a packed ARGB int so it serialises as a number, and the default
            // 0 reads back as fully transparent black.
            get { return Color.FromArgb(headerBackColor); }
            set { headerBackColor = value.ToArgb(); }
        }

        /// <summary>
        /// 表头高度
        /// </summary>
        public int HeaderHeight
        {
            get { return headerHeight; }
            set { headerHeight = value; }
        }

        /// <summary>
        /// 行高 
        /// </summary>
        public int RowHeight
        {
            get { return rowHeight; }
            set { rowHeight = value; }
        }

        /// <summary>
        /// 行头宽度
        /// </summary>
        public int RowHeaderWidth
        {
            get { return rowHeaderWidth; }
            set { rowHeaderWidth = value; }
        }

        /// <summary>
        /// 列模型集合
        /// </summary>
        public List<Column> Columns
        {
            // Null until it is assigned; nothing here creates the list.
            get { return columns; }
            set { columns = value; }
        }
    }
}
