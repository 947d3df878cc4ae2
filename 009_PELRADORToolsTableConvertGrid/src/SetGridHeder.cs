/*
 * Rebuilds a grid's columns by hand as numbered, editable, sortable text columns with fixed
 * styling, replacing any existing columns and data binding.
 */
using PELRADOR.Common.DAL;
using PELRADOR.Common.REP;
using PELRADOR.Common.UC.DgvBase;
using System.Drawing;
using System.Windows.Forms;

namespace PELRADOR.Tools.TableConvertGrid
{
   public class SetGridHeder
    {
       /// <summary>
        /// 手动设置列模板
       /// </summary>
       /// <param name="columns"></param>
       /// <param name="gridName"></param>
       /// <param name="dgv"></param>
       /// <returns></returns>
       public bool SetGridConfig(int columns, string gridName, DataGridView dgv)
       {
           // An empty grid name returns false before the grid is touched; the name is applied only
           // when the grid has none.
           if (string.IsNullOrEmpty(gridName)) { return false; }
           if (string.IsNullOrEmpty(dgv.Name)) { dgv.Name = gridName; }

           // Old columns and the data source are removed first, so that setting ColumnCount
           // creates fresh unbound columns.
           if (dgv.ColumnCount > 0) { dgv.Columns.Clear(); }
           if (dgv.DataSource != null) { dgv.DataSource = null; }
           dgv.ColumnCount = columns;
           for (int i = 0; i < columns; i++)
           {
               dgv.Columns[i].DefaultCellStyle.BackColor = Color.FromArgb(255, 255, 255);//设置背景色
               dgv.Columns[i].DefaultCellStyle.Font = new Font("Arial", 8);//设置字体
               dgv.Columns[i].HeaderText = (i+1).ToString();
               // The column name, header and DataPropertyName are all the 1-based index as text,
               // for example "1" to "3" for three columns.
               dgv.Columns[i].Name = dgv.Columns[i].DataPropertyName = (i+1).ToString(); ;//如果使用sql数据库 这个属性值应该要取XML数据库的列名，不然找不到
               dgv.Columns[i].Width = 80;
               dgv.Columns[i].SortMode = DataGridViewColumnSortMode.Automatic;
               dgv.Columns[i].Visible = true;
               dgv.Columns[i].ReadOnly = false;
               dgv.Columns[i].Frozen = false;//不冻结
           }
           return true;
       }
    }
}
