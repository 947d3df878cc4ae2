/*
 * Tests grid layouts stored as XML, the text built from a find-condition grid, and a grid subclass
 * that filters and checks required columns. The first test writes a two-column layout, changes it
 * through the browse control's configuration dialog driven by Ui.Run, then loads it into a new
 * grid to confirm the changes were saved. The second fills a condition grid and reads back the
 * text SetTxtFind writes. The third binds three rows through a filter and moves the current cell
 * to trigger the empty-cell check.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using PELRADOR.Common.DAL;
using PELRADOR.Common.UC.DataGridViewBrowse;
using PELRADOR.Common.UC.DgvBase;
using Xunit;
using ExDgv = PELRADOR.Common.UC.ExDataGridView.ExDataGridView;

namespace PELRADOR.Tests.UC
{
    /// <summary>Grid layouts under Config\DgConfig, the find-condition builder and the extended grid.</summary>
    public class GridConfigTests
    {
        /// <summary>
        /// The common part sets header height 30, row height 25 and row header width 120; FCode is
        /// 80 wide, FName 90, both visible, sortable and font size 9.
        /// </summary>
        private const string Layout = @"<?xml version=""1.0"" encoding=""utf-8""?>
<GridConfig>
  <Common><DefaultStyle>False</DefaultStyle><HeaderBackColor>-1</HeaderBackColor><HeaderHeight>30</HeaderHeight><RowHeight>25</RowHeight><RowHeaderWidth>120</RowHeaderWidth></Common>
  <Column id=""0""><DefaultStyle>False</DefaultStyle><HeaderText>编码</HeaderText><BackColor>-1</BackColor><FontSize>9</FontSize><Width>80</Width><FieldName>FCode</FieldName><IsVisible>True</IsVisible><IsReadonly>False</IsReadonly><Sortable>True</Sortable><DisplayIndex>0</DisplayIndex><IsFrozen>False</IsFrozen></Column>
  <Column id=""1""><DefaultStyle>False</DefaultStyle><HeaderText>名称</HeaderText><BackColor>-1</BackColor><FontSize>9</FontSize><Width>90</Width><FieldName>FName</FieldName><IsVisible>True</IsVisible><IsReadonly>False</IsReadonly><Sortable>True</Sortable><DisplayIndex>1</DisplayIndex><IsFrozen>False</IsFrozen></Column>
</GridConfig>";

        // The browse control of a named grid opens frmGridConfig on its stored layout (a row header wider than
        // 100 included); a new caption and a font size set for all columns (frmIntValue) are saved and a grid
        // set up from the layout shows them.
        [Fact]
        public void SaveAndReloadLayout()
        {
            // The file goes under Config\DgConfig beside the assembly defining LoginInfo, named
            // after the grid name UcGrid used by SetGridConfig and GridName.
            string dir = Path.Combine(Path.GetDirectoryName(typeof(LoginInfo).Assembly.Location), "Config", "DgConfig");
            Directory.CreateDirectory(dir);
            // Rewriting the file on every run stops a layout saved by an earlier run from changing
            // the captions and sizes checked below.
            File.WriteAllText(Path.Combine(dir, "UcGrid.xml"), Layout);

            DataGridViewBrowse b = new DataGridViewBrowse();
            using (Form host = Ui.Host(b))
            {
                // dg is the browse control's private grid, reached by reflection; applying the
                // layout gives it the FCode and FName columns before data is bound.
                DataGridView dg = (DataGridView)Ui.Field(b, "dg");
                Assert.True(ExDgv.SetGridConfig("UcGrid", dg));
                b.SetData(Ui.Table(new object[] { "A-001", "螺栓", "A", 2, 3.5, 0.0 }).DefaultView, "FCode", false);
                // GridName tells the browse control which stored layout its configuration dialog
                // opens.
                b.GridName = "UcGrid";
                Ui ui = new Ui();
                decimal rowHeaderWidth = 0;
                // Two forms reach the handler: frmGridConfig first, then frmIntValue, opened from
                // it by btnFontSize, hence the branch on form type; the save confirmation box is
                // answered by Ui itself.
                ui.Run(() => Ui.Click(b, "tsbHideShowCol"), f =>
                {
                    if (f is frmIntValue)
                    {
                        // The value 12 becomes the font size for every column, and OK closes
                        // frmIntValue so the outer branch can go on to save.
                        Ui.Find<NumericUpDown>(f, "numValue").Value = 12;
                        Ui.Find<Button>(f, "btnOK").PerformClick();
                        return;
                    }
                    // The width is read before saving to show that the dialog loaded 120 from the
                    // layout, a value above 100.
                    rowHeaderWidth = Ui.Find<NumericUpDown>(f, "numRowHeaderWidth").Value;
                    DataGridView config = Ui.Find<DataGridView>(f, "dgvColumnConfig");
                    // Rows are matched by FFieldName, not position, so only FName's caption
                    // changes whatever order the dialog lists the columns in.
                    foreach (DataGridViewRow row in config.Rows)
                        if ((string)row.Cells["FFieldName"].Value == "FName")
                            row.Cells["FHeaderText"].Value = "品名";
                    Ui.Find<Button>(f, "btnFontSize").PerformClick();
                    Ui.Find<Button>(f, "btnOK").PerformClick();
                });
                Assert.Equal(120, rowHeaderWidth);
                // Exactly one message box is expected, the save confirmation; any other message
                // would make the list differ.
                Assert.Equal(new[] { "表格样式信息配置成功！请重新打开界面刷新格式" }, ui.Messages);
            }

            // A fresh grid with no columns shows the changes reached the file, not just the browse
            // control's grid.
            DataGridView reloaded = new DataGridView();
            Assert.True(ExDgv.SetGridConfig("UcGrid", reloaded));
            Assert.Equal("品名", reloaded.Columns["FName"].HeaderText);
            // FCode's own font was never edited, so 12 comes from the all-columns setting,
            // replacing the stored 9.
            Assert.Equal(12, reloaded.Columns["FCode"].DefaultCellStyle.Font.Size);
            Assert.Equal(120, reloaded.RowHeadersWidth);
        }

        // The find text skips read-only cells (the first row's and/or cell) and needs no selected cell.
        [Fact]
        public void FindTextSkipsReadOnlyCells()
        {
            DataGridView dgFind = new DataGridView();
            // The condition grid offers the field 类型 with values A and B; rows are added as
            // relation, field, operator, value.
            ExDgv.BindDgFind(dgFind, new Dictionary<string, List<string>> { { "类型", new List<string> { "A", "B" } } });
            // With the new-row placeholder off, Rows holds just the two conditions.
            dgFind.AllowUserToAddRows = false;
            dgFind.Rows.Add("OR", "类型", "=", "B");
            dgFind.Rows.Add("OR", "类型", "=", "A");
            // Making the first row's relation cell read-only drops its OR, so the text begins with
            // the first condition and only the second row's OR joins them.
            dgFind[0, 0].ReadOnly = true;
            // With nothing selected, the text must still come from every row.
            dgFind.ClearSelection();
            TextBox txt = new TextBox();
            ExDgv.SetTxtFind(dgFind, txt);
            Assert.Equal(" [类型] = 'B' OR [类型] = 'A'", txt.Text);
        }

        // DataGridViewEx: Filter filters the bound table; leaving a row with an empty required column sets
        // HasError.
        [Fact]
        public void ExtendedGridFiltersAndFlagsEmptyRequiredCells()
        {
            DataGridViewEx dgv = new DataGridViewEx();
            using (Form host = Ui.Host(dgv))
            {
                dgv.AllowUserToAddRows = false;
                // FName is required, and the second row's empty name is what should set HasError.
                dgv.LstNotNullCol = new List<string> { "FName" };
                // The filter keeps FType A, so B-001 is dropped and two rows remain.
                dgv.Filter = "FType = 'A'";
                dgv.DataSource = Ui.Table(new object[] { "A-001", "螺栓", "A", 2, 3.5, 0.0 },
                    new object[] { "A-002", "", "A", 4, 1.25, 0.0 }, new object[] { "B-001", "垫圈", "B", 10, 0.5, 0.0 });
                Application.DoEvents();
                Assert.Equal(2, dgv.Rows.Count);
                Assert.False(dgv.HasError);
                // Entering the row with the empty name and then leaving it runs the check; binding
                // alone left HasError false.
                dgv.CurrentCell = dgv[0, 1];
                dgv.CurrentCell = dgv[0, 0];
                Assert.True(dgv.HasError);
            }
        }
    }
}
