/*
 * Shows a table in a grid, lets the user export it to Excel or import it from Excel, and redraws
 * it in AutoCAD as lines and text. The grid data and column X positions arrive through static
 * fields that are set before the form is shown. The drawing step reads column widths, row height
 * and text height from other static fields, which must be filled before inserting. Insertion hides
 * the form, asks for a top-left point, then draws the table row by row downward from that point.
 */
namespace PELRADOR.Tools.TableConvertGrid
{
    using PELRADOR.Common.UC.Frm;
    using PELRADOR.Common.REP;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;
    using PELRADOR.Common.DAL;
    using Autodesk.AutoCAD.Geometry;
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AutoCAD.Runtime;
    using Autodesk.AutoCAD.EditorInput;
    using Autodesk.AutoCAD.ApplicationServices;
    using PELRADOR.Common.CAD;
    using PELRADOR.Tools.TableConvertGrid.BLL;
    using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

    public partial class FrmTableData : PELRADOR.Common.DAL.Frm.FrmBase
    {

        /// <summary>
        /// Fraction of the row height at which text baselines sit above the row's bottom line.
        /// </summary>
        public static double disRow = 0.2;//文字距行底边的偏移倍数
        public Dictionary<int, List<TextModel>> dics;
        public double[] numLine;//最多文本的行集合
        
        public static double textH;
        public static double rowH;//行高
        public static double[] columnW;//列宽
  

        public FrmTableData()
        {
            InitializeComponent();
        }

        private void GetTableData_Load(object sender, EventArgs e)
        {
            dgvTable.DataSource = TableData;
            for (int i = 0; i < dgvTable.Columns.Count; i++)
            {
                // Each column width is four times the X gap between adjacent column positions, so
                // ColumnXList needs one more entry than the grid has columns; for example, X
                // values 0 and 20 give a width of 80.
                dgvTable.Columns[i].Width = Convert.ToInt32((ColumnXList[i + 1] - ColumnXList[i]) * 4);
            }
            tolTable.DgvSource = dgvTable;
        }

        public static System.Data.DataTable TableData = null;
        public static List<double> ColumnXList = null;

        private void tsbtnOut_Click(object sender, EventArgs e)
        {
            OpeExcel exc = new OpeExcel();
            exc.OutExcel(this.dgvTable, this.Text);
        }

        /// <summary>
        /// 从Excel导入数据
        /// </summary>
        private void tsbtnIn_Click(object sender, EventArgs e)
        {
            OpeExcel exc = new OpeExcel();
            DataTable dt = exc.GetDtExcel();
            // A null result leaves the current grid data unchanged.
            if (dt != null)
                dgvTable.DataSource = dt;
        }

        private void tolTableCAD_Click(object sender, EventArgs e)
        {
            try
            {
                FrmSetTableWH f = new FrmSetTableWH();
                f.columns = this.dgvTable.Columns.Count;
                f.ShowDialog();

                if (f.flag)
                {

                    // The form is hidden so the user can pick in the drawing, and it is shown
                    // again on every path, including the catch.
                    this.Hide();
                    Point3d pt = ArxCAD.GetPoint("选择表格插入点");
                    if (pt != new Point3d(0, 0, -1))
                    {

                        using (DocumentLock docLock = Application.DocumentManager.MdiActiveDocument.LockDocument())
                        {
                            Document doc = Application.DocumentManager.MdiActiveDocument;
                            Database db = doc.Database;

                            double dou = 0;
                            // Total table width, used for every horizontal line.
                            for (int i = 0; i < columnW.Length; i++)
                            {
                                dou += columnW[i];
                            }


                            //生成表格
                            //生成横线
                            Point3d leftPoint = new Point3d();
                            for (int j = 0; j < dgvTable.Rows.Count; j++)
                            {
                                if (dgvTable.Rows[j].IsNewRow) break;
                                double len = 0;
                                ArxCAD.AddLine(pt, new Point3d(pt.X + dou, pt.Y, pt.Z));
                                // Runs one pass past the last column. Every pass draws a vertical
                                // line at the current left edge, but only the first columnW.Length
                                // passes place a cell's text, so the last pass draws the right
                                // border.
                                for (int i = 0; i <= columnW.Length; i++)
                                {
                                    if (i == 0)
                                    {
                                        leftPoint = pt;
                                    }
                                    ArxCAD.AddLine(leftPoint, new Point3d(leftPoint.X, leftPoint.Y - rowH, leftPoint.Z));//最左边
                                    if (i != columnW.Length)
                                    {
                                        // Text sits rowH*0.1 to the right of the cell's left line
                                        // and rowH*disRow above the row's bottom; with rowH 10 and
                                        // disRow 0.2 that is 1 unit right and 2 units up.
                                        ArxCAD.AddText(new Point3d(leftPoint.X + rowH * 0.1, leftPoint.Y + rowH * disRow - rowH, pt.Z), dgvTable.Rows[j].Cells[i].Value.ToString(), textH, 0);
                                        len += columnW[i];
                                    }


                                    leftPoint = new Point3d(pt.X + len, pt.Y, pt.Z);
                                }
                                pt = new Point3d(pt.X, pt.Y - rowH, pt.Z);
                            }
                            // Closes the table with a bottom line at the Y reached after the last
                            // row.
                            ArxCAD.AddLine(pt, new Point3d(pt.X + dou, pt.Y, pt.Z));
                        }
                    }
                    this.Show();
                }
            }
            catch
            {
                // Any exception only re-shows the form; lines and text already appended stay in
                // the drawing, since each was committed in its own transaction.
                this.Show();
            }
        }
    }
}
