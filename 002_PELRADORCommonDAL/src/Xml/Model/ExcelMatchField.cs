/*
 * Holds one mapping between a data field name and an Excel column, identified both by its index
 * and by its header name; nothing ties the two column values together.
 */
namespace PELRADOR.Common.DAL.Xml.Model
{
  public  class ExcelMatchField
    {
      /// <summary>
        /// 字段名称
        /// </summary>
        private string fieldName;

        /// <summary>
        /// Excel列index
        /// </summary>
        private int excelColumnIndex;

        /// <summary>
        /// Excel列名称
        /// </summary>
        private string excelColumnName;

      /// <summary>
        /// 字段名称
        /// </summary>
        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; }
        }

        /// <summary>
        /// Excel列index
        /// </summary>
        public int ExcelColumnIndex
        {
            // Any int is stored as given, with no range check and no check against
            // ExcelColumnName.
            get { return excelColumnIndex; }
            set { excelColumnIndex = value; }
        }

        /// <summary>
        /// Excel列名称
        /// </summary>
        public string ExcelColumnName
        {
            get { return excelColumnName; }
            set { excelColumnName = value; }
        }
            


    }
}
