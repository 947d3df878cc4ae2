using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using PELRADOR.Common.REP;
using Xunit;

namespace PELRADOR.Tests.REP
{
    public class ReportTests
    {
        static DataGridView Grid(string[] headers, params object[][] rows)
        {
            DataGridView dgv = new DataGridView { AllowUserToAddRows = false };
            foreach (string h in headers) dgv.Columns.Add(h, h);
            foreach (object[] r in rows) dgv.Rows.Add(r);
            return dgv;
        }

        static string Template(string dir, string name, params string[] cellComments)
        {
            HSSFWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            IDrawing draw = sheet.CreateDrawingPatriarch();
            for (int i = 0; i < cellComments.Length; i += 2)
            {
                NPOI.SS.Util.CellReference a = new NPOI.SS.Util.CellReference(cellComments[i]);
                ICell cell = (sheet.GetRow(a.Row) ?? sheet.CreateRow(a.Row)).CreateCell(a.Col);
                IComment c = draw.CreateCellComment(new HSSFClientAnchor(0, 0, 0, 0, a.Col, a.Row, a.Col + 2, a.Row + 3));
                c.String = new HSSFRichTextString(cellComments[i + 1]);
                cell.CellComment = c;
            }
            string path = Path.Combine(dir, name);
            Dialogs.Write(book, path);
            return path;
        }

        // OutToExcel copies the template to the report path and frmProgress fills it. ReportByComments (no type):
        // a comment naming a fixed text, "No.", a column header or a "[col]" pattern is replaced by its values down
        // the rows, as text; a comment naming no column stays. ReportSpec (type 1): each "{col}" comment heads a
        // column with the next distinct value, and "^col" below it takes only that value's rows.
        [Fact]
        public void ReportFilledFromTemplateComments()
        {
            string dir = Dialogs.Folder();
            string t1 = Template(dir, "t1.xls", "A1", "###工程", "A3", "No.", "B3", "名称", "C3", "[名称]-[型号]", "D3", "[备注]");
            DataGridView dgv = Grid(new[] { "名称", "型号" }, new object[] { "泵", "P1" }, new object[] { "阀", "V2" });
            string r1 = Path.Combine(dir, "r1.xls");
            Assert.True(DgvToExcel.OutToExcel(dgv, r1, new Dictionary<string, string> { { "###工程", "工程一" } }, true, t1));
            ISheet s = Dialogs.Read(r1).GetSheetAt(0);
            Assert.Equal("工程一", Dialogs.Text(s, 0, 0));
            Assert.Equal(new[] { "1", "泵", "泵-P1" }, new[] { Dialogs.Text(s, 2, 0), Dialogs.Text(s, 2, 1), Dialogs.Text(s, 2, 2) });
            Assert.Equal(new[] { "2", "阀", "阀-V2" }, new[] { Dialogs.Text(s, 3, 0), Dialogs.Text(s, 3, 1), Dialogs.Text(s, 3, 2) });
            Assert.Equal(CellType.String, s.GetRow(3).GetCell(0).CellType);
            Assert.Equal("D3", Assert.Single(s.GetCellComments().Keys).FormatAsString());
            // An empty cell, and the new-row line RowCount counts with AllowUserToAddRows on, give empty text.
            dgv = Grid(new[] { "名称", "型号" }, new object[] { null, "P9" });
            dgv.AllowUserToAddRows = true;
            Assert.True(DgvToExcel.OutToExcel(dgv, r1, new Dictionary<string, string>(), true, t1));
            s = Dialogs.Read(r1).GetSheetAt(0);
            Assert.Equal(new[] { null, "-P9", null, null }, new[] { Dialogs.Text(s, 2, 1), Dialogs.Text(s, 2, 2), Dialogs.Text(s, 3, 1), Dialogs.Text(s, 3, 2) });

            string t2 = Template(dir, "t2.xls", "B2", "{类别}", "C2", "{类别}", "B3", "^数量", "C3", "^数量", "A3", "No.");
            dgv = Grid(new[] { "类别", "数量" }, new object[] { "A", "1" }, new object[] { "B", "2" }, new object[] { "A", "3" });
            string r2 = Path.Combine(dir, "r2.xls");
            Assert.True(DgvToExcel.OutToExcel(dgv, r2, new Dictionary<string, string>(), true, t2, 1));
            s = Dialogs.Read(r2).GetSheetAt(0);
            Assert.Equal(new[] { "A", "B" }, new[] { Dialogs.Text(s, 1, 1), Dialogs.Text(s, 1, 2) });
            Assert.Equal(new[] { "1", "1", null }, new[] { Dialogs.Text(s, 2, 0), Dialogs.Text(s, 2, 1), Dialogs.Text(s, 2, 2) });
            Assert.Equal(new[] { "2", null, "2" }, new[] { Dialogs.Text(s, 3, 0), Dialogs.Text(s, 3, 1), Dialogs.Text(s, 3, 2) });
            Assert.Equal(new[] { "3", "3", null }, new[] { Dialogs.Text(s, 4, 0), Dialogs.Text(s, 4, 1), Dialogs.Text(s, 4, 2) });
            Assert.Empty(s.GetCellComments());
        }

        // Both report kinds take (grid, dictionary, worker): called with fewer they refuse instead of failing.
        [Fact]
        public void ReportWithoutWorkerRefused()
        {
            Workbook book = new ApplicationClass().Workbooks.Add(true);
            DataGridView dgv = Grid(new[] { "名称" });
            foreach (string kind in new[] { "ReportByComments", "ReportSpec" })
            {
                System.Type t = typeof(DgvToExcel).Assembly.GetType("PELRADOR.Common.REP." + kind);
                object report = System.Activator.CreateInstance(t, true);
                Assert.False((bool)t.GetMethod("WriteExcel").Invoke(report, new object[] { book, new object[] { dgv, new Dictionary<string, string>() } }));
            }
        }

        // ReOpeDt: selected rows of one name and type become one row, their codes collapsed into runs ("A1～A3,B5";
        // shorter codes first, so C7..C10 is one run), with the count, the summed lengths and the length of the joined codes.
        [Fact]
        public void CodeRunsCollapsed()
        {
            DataTable dt = new DataTable();
            foreach (string c in new[] { "名称", "类型", "KKSCODE", "长度或高度" }) dt.Columns.Add(c);
            dt.Rows.Add("泵", "P", "A3", "x");
            dt.Rows.Add("泵", "P", "A1", "2.5");
            dt.Rows.Add("泵", "P", "B5", "1");
            dt.Rows.Add("泵", "P", "A2", "3");
            dt.Rows.Add("阀", "V", "C7", "");
            dt.Rows.Add("阀", "V", "C10", "");
            dt.Rows.Add("阀", "V", "C8", "");
            dt.Rows.Add("阀", "V", "C9", "");
            DataGridView dgv = new DataGridView { BindingContext = new BindingContext(), AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            dgv.DataSource = dt.DefaultView;
            dgv.SelectAll();
            DataTable r = DgvToExcel.ReOpeDt(dgv.SelectedRows);
            Assert.Equal(2, r.Rows.Count);
            Assert.Equal(new object[] { "泵", "P", "A1～A3,B5", "6.5", 4, 11 }, r.Rows[0].ItemArray);
            Assert.Equal(new object[] { "阀", "V", "C7～C10", "0", 4, 12 }, r.Rows[1].ItemArray);
        }
    }
}
