using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using PELRADOR.Common.REP;
using Xunit;
using BorderStyle = NPOI.SS.UserModel.BorderStyle;

namespace PELRADOR.Tests.REP
{
    public class OpeExcelTests
    {
        static DataGridView Grid(DataTable dt)
        {
            DataGridView dgv = new DataGridView { BindingContext = new BindingContext(), AllowUserToAddRows = false };
            dgv.DataSource = dt;
            return dgv;
        }

        // OutExcel: the grid goes to the .xls chosen in the save dialog (bold headers in row 1, data below, widths
        // from the grid, a hidden column 0 wide, text columns as Text so "007" stays text, a row's back colour as
        // its fill), then the file is handed to the system to open (nothing opens it here: the message tells so).
        [Fact]
        public void GridWrittenToXlsAndOpened()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Code", typeof(string));
            dt.Columns.Add("Qty", typeof(int));
            dt.Columns.Add("Note", typeof(string));
            dt.Rows.Add("007", 5, "a");
            dt.Rows.Add("008", 12, "b|c");
            DataGridView dgv = Grid(dt);
            dgv.Columns["Code"].HeaderText = "编码";
            dgv.Columns["Code"].Width = 150;
            dgv.Columns["Note"].Visible = false;
            dgv.Rows[1].DefaultCellStyle.BackColor = Color.Red;
            string file = Path.Combine(Dialogs.Folder(), "名单.xls");
            using (Dialogs d = new Dialogs())
            {
                d.Files.Enqueue(file);
                new OpeExcel().OutExcel(dgv, "名单");
                Assert.StartsWith("提示|不能打开文件！", Assert.Single(d.Messages));
            }

            IWorkbook book = Dialogs.Read(file);
            Assert.IsType<HSSFWorkbook>(book);
            ISheet sheet = book.GetSheet("Sheet1");
            Assert.Equal("编码", Dialogs.Text(sheet, 0, 0));
            ICell head = sheet.GetRow(0).GetCell(0);
            Assert.True(head.CellStyle.GetFont(book).IsBold);
            Assert.Equal("宋体", head.CellStyle.GetFont(book).FontName);
            Assert.Equal(BorderStyle.Medium, head.CellStyle.BorderBottom);
            ICell code = sheet.GetRow(1).GetCell(0);
            Assert.Equal(CellType.String, code.CellType);
            Assert.Equal("007", code.StringCellValue);
            Assert.Equal(BorderStyle.Thin, code.CellStyle.BorderLeft);
            Assert.Equal(12.0, sheet.GetRow(2).GetCell(1).NumericCellValue);
            Assert.Equal("b\nc", Dialogs.Text(sheet, 2, 2));
            Assert.Equal(20 * 256, sheet.GetColumnWidth(0));
            Assert.Equal(0, sheet.GetColumnWidth(2));
            Assert.Equal(FillPattern.NoFill, code.CellStyle.FillPattern);
            ICellStyle red = sheet.GetRow(2).GetCell(1).CellStyle;
            Assert.Equal(FillPattern.SolidForeground, red.FillPattern);
            Assert.Equal(new byte[] { 255, 0, 0 }, ((HSSFWorkbook)book).GetCustomPalette().GetColor(red.FillForegroundColor).RGB);
        }

        // OledbExcel.toOutExcel: the visible columns go to the .xls chosen in the save dialog; the grid keeps its
        // hidden column.
        [Fact]
        public void VisibleColumnsWrittenByOledbExcel()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Code", typeof(string));
            dt.Columns.Add("Note", typeof(string));
            dt.Columns.Add("Qty", typeof(int));
            dt.Rows.Add("007", "a", 5);
            DataGridView dgv = Grid(dt);
            dgv.Columns["Note"].Visible = false;
            string file = Path.Combine(Dialogs.Folder(), "out.xls");
            using (Dialogs d = new Dialogs())
            {
                d.Files.Enqueue(file);
                Assert.True(new OledbExcel().toOutExcel(dgv, "out"));
                Assert.Empty(d.Messages);
            }
            Assert.Equal(3, dgv.Columns.Count);
            ISheet sheet = Dialogs.Read(file).GetSheetAt(0);
            Assert.Equal(new[] { "Code", "Qty", "007", "5" }, new[] { Dialogs.Text(sheet, 0, 0), Dialogs.Text(sheet, 0, 1), Dialogs.Text(sheet, 1, 0), Dialogs.Text(sheet, 1, 1) });
        }

        // GetDtExcel: the .xls picked in the open dialog becomes a table of text, headers from its first row.
        [Fact]
        public void XlsReadIntoDataTable()
        {
            string file = Path.Combine(Dialogs.Folder(), "in.xls");
            Dialogs.Write(Sheet(new object[] { "编码", "名称", "数量" }, new object[] { "007", "泵", 12.0 }, new object[] { "008", null, 1.5 }), file);
            DataTable dt;
            using (Dialogs d = new Dialogs())
            {
                d.Files.Enqueue(file);
                dt = new OpeExcel().GetDtExcel();
            }
            Assert.Equal(new[] { "编码", "名称", "数量" }, dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new object[] { "007", "泵", "12" }, dt.Rows[0].ItemArray);
            Assert.Equal(new object[] { "008", "", "1.5" }, dt.Rows[1].ItemArray);
        }

        // A file column takes the name of the grid column whose header it matches, in whatever order they stand.
        [Fact]
        public void HeadersRenamedToTheMatchingGridColumn()
        {
            string file = Path.Combine(Dialogs.Folder(), "in.xls");
            Dialogs.Write(Sheet(new object[] { "数量", "名称" }, new object[] { 1.0, "泵" }), file);
            DataGridView dgv = new DataGridView();
            dgv.Columns.Add("Name", "名称");
            dgv.Columns.Add("Qty", "数量");
            DataTable dt = new OpeExcel().GetMExcel(file, dgv).DtData;
            Assert.Equal(new[] { "Qty", "Name" }, dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        }

        // A file that cannot be read: the message box shows the error as its text under the caption "读取Excel出错";
        // a picked file that is not a workbook gives no table.
        [Fact]
        public void ReadErrorShownAsMessageText()
        {
            string file = Path.Combine(Dialogs.Folder(), "none.xls");
            using (Dialogs d = new Dialogs())
            {
                Assert.Null(new OpeExcel().GetMExcel(file));
                string m = Assert.Single(d.Messages);
                Assert.StartsWith("读取Excel出错|", m);
                Assert.Contains("none.xls", m);
            }
            string text = Path.Combine(Dialogs.Folder(), "notes.txt");
            File.WriteAllText(text, "not a workbook");
            using (Dialogs d = new Dialogs())
            {
                d.Files.Enqueue(text);
                Assert.Null(new OpeExcel().GetDtExcel());
                Assert.StartsWith("读取Excel出错|", Assert.Single(d.Messages));
            }
        }

        static IWorkbook Sheet(params object[][] rows)
        {
            IWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                {
                    if (rows[r][c] is double) row.CreateCell(c).SetCellValue((double)rows[r][c]);
                    else if (rows[r][c] != null) row.CreateCell(c).SetCellValue((string)rows[r][c]);
                }
            }
            return book;
        }
    }
}
