/*
 * An immutable description of one grid column: header text, bound field, width, and the visible,
 * sortable and read-only flags. All are fixed at construction and read through get-only
 * properties.
 */
namespace PELRADOR.Common.UC.DgvBase
{
    /// <summary>
    /// 列头样式：一列的标题、字段、宽度、显示、排序和只读
    /// </summary>
    public class DgvColumnStyle
    {
        private string text;
        private string dataField;
        private int width;
        private bool visible;
        private bool allowSort;
        private bool readOnly;

        /// <summary>
        /// Values are stored exactly as given, with no checks, so a null field or a zero or
        /// negative width passes through unchanged.
        /// </summary>
        public DgvColumnStyle(string text, string dataField, int width, bool visible, bool allowSort, bool readOnly, string columnType)
        {
            this.text = text;
            this.dataField = dataField;
            this.width = width;
            this.visible = visible;
            this.allowSort = allowSort;
            this.readOnly = readOnly;
        }

        public string Text { get { return text; } }
        public string DataField { get { return dataField; } }
        public int Width { get { return width; } }
        public bool Visible { get { return visible; } }
        public bool AllowSort { get { return allowSort; } }
        public bool ReadOnly { get { return readOnly; } }
    }
}
