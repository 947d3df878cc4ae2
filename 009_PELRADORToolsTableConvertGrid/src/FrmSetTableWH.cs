/*
 * Dialog that collects a row height, a text height and one width per grid column, then hands them
 * to FrmTableData through its static rowH, textH and columnW fields. The caller sets columns
 * before showing it, because Load passes that value to SetGridConfig before building the table.
 * The pick buttons fill the inputs from values returned by ArxCAD.GetDis. flag becomes true only
 * when the confirm button has stored everything and closed the form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using PELRADOR.Common.DAL;
using PELRADOR.Common.UC.Frm;
using PELRADOR.Tools.TableConvertGrid.BLL;

namespace PELRADOR.Tools.TableConvertGrid
{
    public partial class FrmSetTableWH : PELRADOR.Common.DAL.Frm.FrmBase
    {
        public bool flag = false;
        public int columns;

        public FrmSetTableWH()
        {
            InitializeComponent();
        }
        private void SetTableWH_Load(object sender, EventArgs e)
        {
            SetGridHeder seg = new SetGridHeder();
            seg.SetGridConfig(columns, "TableConvert", dgvSetWH);

            DataTable dt = new DataTable();
            for (int i = 0; i < dgvSetWH.Columns.Count; i++)
            {
                dt.Columns.Add(dgvSetWH.Columns[i].Name);
            }
            dgvSetWH.DataSource = dt;

            DataTable data = dgvSetWH.DataSource as DataTable;
            // The table gets a single empty row, and AcceptChanges marks it as unchanged. Every
            // handler below reads this row as Rows[0].
            dt.Rows.InsertAt(data.NewRow(),data.Rows.Count);
            dt.AcceptChanges();

            // The grid has no new-row line, so Rows[0] stays its only row.
            dgvSetWH.ReadOnly = false;
            dgvSetWH.AllowUserToAddRows = false;
        }
        private void btnSelectDis_Click(object sender, EventArgs e)
        {
            if (dgvSetWH.SelectedCells.Count != 0)
            {
                for (int i = 0; i < dgvSetWH.Columns.Count; i++)
                {
                    // Prompts once for each selected cell of the first row. With three columns and
                    // the first and third selected, two picks fill cells 0 and 2.
                    if (dgvSetWH.Rows[0].Cells[i].Selected)
                    {
                        double dis = ArxCAD.GetDis("选择列宽");
                        dgvSetWH.Rows[0].Cells[i].Value = dis;
                    }
                }//end for
            }
            else
            {
                ShowMgr.SInfor("请选择单元格");
            }
        }

        private void btnRowH_Click(object sender, EventArgs e)
        {
            double dis = ArxCAD.GetDis("选择行高");
            txtRow.Text = dis.ToString();
        }

        private void btnTextH_Click(object sender, EventArgs e)
        {
            double dis = ArxCAD.GetDis("选择字体高度");
            txtH.Text = dis.ToString();
        }

        private void btnInsert_Click(object sender, EventArgs e)
        {
            try
            {
                if (Convert.ToDouble(txtRow.Text.ToString()) <= 0)
                {
                    ShowMgr.SInfor("请设置行高");
                    return;
                }
                if (Convert.ToDouble(txtH.Text.ToString()) <= 0)
                {
                    ShowMgr.SInfor("请设置字体高度");
                    return;
                }

                FrmTableData.rowH = Convert.ToDouble(txtRow.Text.ToString());
                FrmTableData.textH = Convert.ToDouble(txtH.Text.ToString());

                double[] ary = new double[dgvSetWH.Columns.Count];
                for (int i = 0; i < dgvSetWH.Columns.Count; i++)
                {
                    // An unfilled width cell holds DBNull, which cannot convert to double, so
                    // every column needs a width before the dialog closes.
                    ary[i] = Convert.ToDouble(dgvSetWH.Rows[0].Cells[i].Value);
                }
                FrmTableData.columnW=ary;
                flag = true;
                this.Close();
            }
            catch (Exception ex)
            {
                ShowMgr.SException(ex.Message.ToString());
            }
        }
    }//end
}//ns
