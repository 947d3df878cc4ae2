/*
 * Tests for frmExcel that drive its modal window from the Dialogs timer: each tick answers any
 * open dialog, then posts Step, which clicks the form's buttons once the previous stage's message
 * has been recorded. The first test exports a grid to .xls, edits the file through NPOI, and
 * imports it twice: first with adding rows turned off, then with it on. It then checks the table
 * and the exported styles. The second test exports only data to an .xlsx name and closes the form
 * after the export message and the exception window.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using PELRADOR.Common.REP;
using Xunit;

namespace PELRADOR.Tests.REP
{
    public class FrmExcelTests
    {
        // frmExcel exports the visible grid columns after a row-number column (read-only columns filled yellow, a
        // row's back colour as its fill); the sheet is edited (as a user would in Excel) and read back: edits land in
        // the grid's table by column, a new sheet row becomes a new table row, read-only columns keep their values.
        [Fact]
        public void ExportEditAndReadBack()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Code", typeof(string));
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Qty", typeof(int));
            dt.Rows.Add("C1", "泵", 5);
            dt.Rows.Add("C2", "阀", 6);
            DataGridView dgv = new DataGridView { AutoGenerateColumns = false, AllowUserToAddRows = false };
            foreach (string[] c in new[] { new[] { "Name", "名称" }, new[] { "Qty", "数量" }, new[] { "Code", "编码" } })
                dgv.Columns.Add(new DataGridViewTextBoxColumn { Name = c[0], DataPropertyName = c[0], HeaderText = c[1] });
            Form host = new Form();
            host.Controls.Add(dgv);
            // Putting the grid on a created form gives it a binding context, so that setting
            // DataSource afterwards fills its rows.
            host.CreateControl();
            dgv.DataSource = dt;
            dgv.Rows[1].DefaultCellStyle.BackColor = System.Drawing.Color.Blue;
            string file = Path.Combine(Dialogs.Folder(), "edit.xls");

            // "CODE" takes the Code column as read-only. The asserts show its exported cells
            // filled yellow and the edited "X" ignored on import.
            frmExcel frm = new frmExcel(dgv, "设备", new List<string> { "CODE" });
            // Step runs on every tick, so each stage waits for the message left by the one before:
            // 0 means export, 1 means an import refused, 2 means an import allowed.
            int step = 0;
            DialogResult result;
            using (Dialogs d = new Dialogs())
            {
                d.Files.Enqueue(file);
                d.Step = () =>
                {
                    // Step is also posted after the form has closed, and it must then do nothing.
                    if (!frm.Visible) return;
                    Button ok = (Button)frm.Controls.Find("btnOK", false)[0];
                    if (step == 0 && ok.Enabled) { step = 1; ok.PerformClick(); }
                    else if (step == 1 && d.Messages.Contains("FrmException"))
                    {
                        step = 2;
                        // Sheet columns are row number, Name, Qty, Code, and sheet row 1 holds C1.
                        // So Qty 5 becomes 7, while Code "X" falls in a read-only column.
                        IWorkbook book = Dialogs.Read(file);
                        ISheet s = book.GetSheet("设备");
                        s.GetRow(1).GetCell(2).SetCellValue(7);
                        s.GetRow(1).GetCell(3).SetCellValue("X");
                        // Row 3 comes after the two data rows, so import treats it as a new
                        // record. Its Code "Z" is dropped, which leaves DBNull in the third table
                        // row.
                        IRow row = s.CreateRow(3);
                        row.CreateCell(0).SetCellValue(3);
                        row.CreateCell(1).SetCellValue("管");
                        row.CreateCell(2).SetCellValue(9);
                        row.CreateCell(3).SetCellValue("Z");
                        Dialogs.Write(book, file);
                        // Where adding records is not allowed, the new sheet row is refused and nothing is read.
                        frm.AllowAddData = false;
                        ((Button)frm.Controls.Find("btnImport", false)[0]).PerformClick();
                    }
                    else if (step == 2 && d.Messages.Contains("提示信息|该功能不允许新增记录！"))
                    {
                        step = 3;
                        frm.AllowAddData = true;
                        ((Button)frm.Controls.Find("btnImport", false)[0]).PerformClick();
                    }
                };
                // ShowDialog runs its own message loop, and the Dialogs timer keeps ticking inside
                // it.
                result = frm.ShowDialog();
                // The first import is refused, so only the second import shows the completion
                // message.
                Assert.Equal(new[] { "提示信息|导出数据完成。", "FrmException", "提示信息|该功能不允许新增记录！", "提示信息|导入数据完成。" }, d.Messages);
            }
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(new object[] { "C1", "泵", 7 }, dt.Rows[0].ItemArray);
            Assert.Equal(new object[] { "C2", "阀", 6 }, dt.Rows[1].ItemArray);
            Assert.Equal(new object[] { DBNull.Value, "管", 9 }, dt.Rows[2].ItemArray);

            HSSFWorkbook written = (HSSFWorkbook)Dialogs.Read(file);
            ISheet sheet = written.GetSheet("设备");
            Assert.Equal(new[] { "序号", "名称", "数量", "编码" }, new[] { Dialogs.Text(sheet, 0, 0), Dialogs.Text(sheet, 0, 1), Dialogs.Text(sheet, 0, 2), Dialogs.Text(sheet, 0, 3) });
            // Yellow (255,255,0) marks the read-only Code cell of the first data row.
            Assert.Equal(new byte[] { 255, 255, 0 }, written.GetCustomPalette().GetColor(sheet.GetRow(1).GetCell(3).CellStyle.FillForegroundColor).RGB);
            // Grid row 1 was coloured blue, so sheet row 2 carries a blue (0,0,255) fill.
            Assert.Equal(new byte[] { 0, 0, 255 }, written.GetCustomPalette().GetColor(sheet.GetRow(2).GetCell(1).CellStyle.FillForegroundColor).RGB);
            host.Dispose();
        }

        // A workbook saved under the newer format's name the save dialog offers is handed on to be opened (nothing
        // opens it here, which the exception window tells), as an .xls is.
        [Fact]
        public void ExportToXlsxOpened()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Code", typeof(string));
            dt.Rows.Add("C1");
            DataGridView dgv = new DataGridView { AllowUserToAddRows = false };
            Form host = new Form();
            host.Controls.Add(dgv);
            host.CreateControl();
            dgv.DataSource = dt;
            string file = Path.Combine(Dialogs.Folder(), "new.xlsx");

            frmExcel frm = new frmExcel(dgv, "设备") { ExportDataOnly = true };
            using (Dialogs d = new Dialogs())
            {
                d.Files.Enqueue(file);
                d.Step = () =>
                {
                    Button ok = (Button)frm.Controls.Find("btnOK", false)[0];
                    if (frm.Visible && ok.Enabled) ok.PerformClick();
                    else if (d.Messages.Count == 2) frm.Close();
                };
                frm.ShowDialog();
                Assert.Equal(new[] { "提示信息|导出数据完成。", "FrmException" }, d.Messages);
            }
            // Column 1 is read because column 0 holds the row number.
            Assert.Equal("C1", Dialogs.Text(Dialogs.Read(file).GetSheet("设备"), 1, 1));
            host.Dispose();
        }
    }
}
