using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PELRADOR.Common.DAL;
using PELRADOR.Common.UC.DataGridViewBrowse;
using PELRADOR.Common.UC.DgvBase;
using Xunit;
using ExDgv = PELRADOR.Common.UC.ExDataGridView.ExDataGridView;

namespace PELRADOR.Tests.UC
{
    /// <summary>DataGridViewBrowse on a DataTable, driven through its toolbar buttons and dialogs.</summary>
    public class BrowseTests
    {
        private static DataTable Parts()
        {
            return Ui.Table(new object[] { "A-001", "螺栓", "A", 2, 3.5, 0.0 },
                new object[] { "A-002", "螺母", "A", 4, 1.25, 0.0 },
                new object[] { "B-001", "垫圈", "B", 10, 0.5, 0.0 });
        }

        /// <summary>A browse control in its own shown form, its columns bound by header styles.</summary>
        private static DataGridViewBrowse Browse(DataTable dt, out Form host)
        {
            DataGridViewBrowse b = new DataGridViewBrowse();
            host = Ui.Host(b);
            ExDgv.BindDgvHeader(Grid(b), new[] {
                new DgvColumnStyle("编码", "FCode", 80, true, true, false, "Text"),
                new DgvColumnStyle("名称", "FName", 80, true, true, false, "Text"),
                new DgvColumnStyle("类型", "FType", 60, true, true, false, "Text"),
                new DgvColumnStyle("数量", "FQty", 60, true, true, false, "Int"),
                new DgvColumnStyle("单价", "FPrice", 60, true, true, false, "Double"),
                new DgvColumnStyle("金额", "FAmount", 60, true, true, false, "Double") });
            b.SetData(dt.DefaultView, "FType", false);
            return b;
        }

        private static DataGridView Grid(DataGridViewBrowse b)
        {
            return (DataGridView)Ui.Field(b, "dg");
        }

        private static void Select(DataGridView dg, string col, params int[] rows)
        {
            dg.ClearSelection();
            foreach (int r in rows)
                dg[col, r].Selected = true;
        }

        private static string Text(object o, string item)
        {
            return ((ToolStripItem)Ui.Field(o, item)).Text;
        }

        // Quick filter on an empty filter, advanced find (frmFindData) on an empty filter and its undo, and
        // find-next (frmFind). An empty RowFilter must not get a leading " and ". A quick filter in a second
        // control leaves the first one's clause to it.
        [Fact]
        public void QuickFilterAdvancedFindAndFind()
        {
            Form host, host2;
            DataGridViewBrowse b = Browse(Parts(), out host);
            DataGridViewBrowse b2 = Browse(Parts(), out host2);
            using (host)
            using (host2)
            {
                DataView dv = b.dvAllData;
                Ui ui = new Ui();
                ui.Run(() => Ui.Click(b, "tsbHFind"), f =>
                {
                    DataGridView dgFind = Ui.Find<DataGridView>(f, "dgFind");
                    // Entering the new row commits it, as a click does.
                    dgFind.CurrentCell = dgFind[1, 0];
                    dgFind.BeginEdit(true);
                    dgFind.EndEdit();
                    dgFind[1, 0].Value = "类型";
                    dgFind[2, 0].Value = "=";
                    dgFind[3, 0].Value = "B";
                    Assert.Equal(" [类型] = 'B'", Ui.Find<TextBox>(f, "txtTxt").Text);
                    Ui.Find<Button>(f, "btnOK").PerformClick();
                });
                Assert.Empty(ui.Messages);
                Assert.Single(dv);
                Assert.Equal("撤销高级查找", Text(b, "tsbHFind"));
                Ui.Click(b, "tsbHFind");
                Assert.Equal(3, dv.Count);

                ((ToolStripComboBox)Ui.Field(b, "tsComColName")).Text = "名称";
                ((ToolStripTextBox)Ui.Field(b, "tsTxtValue")).Text = "螺";
                Assert.Equal(2, dv.Count);
                ((ToolStripComboBox)Ui.Field(b2, "tsComColName")).Text = "名称";
                ((ToolStripTextBox)Ui.Field(b2, "tsTxtValue")).Text = "母";
                ((ToolStripComboBox)Ui.Field(b, "tsComColName")).Text = "类型";
                ((ToolStripTextBox)Ui.Field(b, "tsTxtValue")).Text = "B";
                Assert.Single(dv);
                Assert.Single(b2.dvAllData);
                ((ToolStripComboBox)Ui.Field(b, "tsComColName")).Text = "名称";
                ((ToolStripTextBox)Ui.Field(b, "tsTxtValue")).Text = "垫";
                Assert.Single(dv);
                ((ToolStripTextBox)Ui.Field(b, "tsTxtValue")).Text = "";
                Assert.Equal(3, dv.Count);
                // A numeric column is filtered by its values as text.
                ((ToolStripComboBox)Ui.Field(b, "tsComColName")).Text = "数量";
                ((ToolStripTextBox)Ui.Field(b, "tsTxtValue")).Text = "1";
                Assert.Single(dv);
                ((ToolStripTextBox)Ui.Field(b, "tsTxtValue")).Text = "";
                Assert.Equal(3, dv.Count);

                Ui.Click(b, "tsbFind");
                frmFind find = (frmFind)Application.OpenForms[Application.OpenForms.Count - 1];
                Ui.Find<TextBox>(find, "txtFind").Text = "垫";
                Ui.Find<Button>(find, "btnFindNext").PerformClick();
                Assert.Equal("垫圈", Grid(b).CurrentCell.Value);
                find.Close();
            }
        }

        // frmSort sorts the view by the chosen header, where two columns share one; frmShowHideCol hides the unticked column.
        [Fact]
        public void SortAndShowHideColumns()
        {
            Form host;
            DataGridViewBrowse b = Browse(Parts(), out host);
            using (host)
            {
                DataGridView dg = Grid(b);
                // Two columns under one header.
                dg.Columns["FAmount"].HeaderText = "单价";
                new Ui().Run(() => Ui.Click(b, "tsbSort"), f =>
                {
                    Ui.Find<DataGridView>(f, "dgSort").Rows.Add("数量", "降序");
                    Ui.Find<Button>(f, "btnOK").PerformClick();
                });
                Assert.Equal("[FQty] DESC", b.dvAllData.Sort);
                Assert.Equal("B-001", dg[0, 0].Value);

                new Ui().Run(() => Ui.Click(b, "tsbHideShowCol"), f =>
                {
                    DataTable cols = (DataTable)Ui.Find<DataGridView>(f, "dgCols").DataSource;
                    cols.Rows[1]["列显示"] = false;
                    Ui.Find<Button>(f, "btnOK").PerformClick();
                });
                Assert.False(dg.Columns["FName"].Visible);
                Assert.True(dg.Columns["FCode"].Visible);
            }
        }

        // Numbered sequence (from 1 on an empty text) and same value on selected cells, then undo and redo. Each control keeps its own
        // undo list: an edit in a second grid must not take the place of the first grid's step.
        [Fact]
        public void SetValuesUndoRedoPerControl()
        {
            Form host, host2;
            DataGridViewBrowse b = Browse(Parts(), out host);
            DataGridViewBrowse b2 = Browse(Parts(), out host2);
            using (host)
            using (host2)
            {
                DataGridView dg = Grid(b), dg2 = Grid(b2);
                Select(dg, "FName", 2, 0, 1);
                ((ToolStripTextBox)Ui.Field(b, "tsbTxt")).Text = "N09";
                Ui.Click(b, "tsbSetValueA");
                Assert.Equal(new object[] { "N09", "N10", "N11" }, new[] { dg["FName", 0].Value, dg["FName", 1].Value, dg["FName", 2].Value });

                Select(dg2, "FType", 0);
                ((ToolStripTextBox)Ui.Field(b2, "tsbTxt")).Text = "Z";
                Ui.Click(b2, "tsbSetValueSame");
                Assert.Equal("Z", dg2["FType", 0].Value);

                Ui.Click(b, "tsbUndo");
                Assert.Equal("螺栓", dg["FName", 0].Value);
                Assert.Equal("A", dg["FType", 0].Value);
                Assert.Equal("Z", dg2["FType", 0].Value);
                Ui.Click(b, "tsbRedo");
                Assert.Equal("N10", dg["FName", 1].Value);

                // An empty text numbers from 1.
                Select(dg, "FName", 0, 1);
                ((ToolStripTextBox)Ui.Field(b, "tsbTxt")).Text = "";
                Ui.Click(b, "tsbSetValueA");
                Assert.Equal(new object[] { "1", "2" }, new[] { dg["FName", 0].Value, dg["FName", 1].Value });
            }
        }

        // frmTxtRep replaces inside positions 3..4 only, then the last two characters.
        [Fact]
        public void PositionalReplace()
        {
            Form host;
            DataGridViewBrowse b = Browse(Parts(), out host);
            using (host)
            {
                DataGridView dg = Grid(b);
                Select(dg, "FCode", 0, 2);
                new Ui().Run(() => Ui.Click(b, "tsbRepTxt"), f =>
                {
                    Ui.Find<NumericUpDown>(f, "numStart").Value = 3;
                    Ui.Find<NumericUpDown>(f, "numEnd").Value = 4;
                    Ui.Find<CheckBox>(f, "chkAssoRep").Checked = true;
                    Ui.Find<TextBox>(f, "txtBefore").Text = "0";
                    Ui.Find<TextBox>(f, "txtAfter").Text = "7";
                    Ui.Find<Button>(f, "btnOK").PerformClick();
                });
                Assert.Equal("A-771", dg["FCode", 0].Value);
                Assert.Equal("A-002", dg["FCode", 1].Value);
                Assert.Equal("B-771", dg["FCode", 2].Value);

                // Both positions counted from the end: the last two characters.
                Select(dg, "FCode", 1);
                new Ui().Run(() => Ui.Click(b, "tsbRepTxt"), f =>
                {
                    Ui.Find<NumericUpDown>(f, "numStart").Value = 2;
                    Ui.Find<CheckBox>(f, "chkEndStart").Checked = true;
                    Ui.Find<NumericUpDown>(f, "numEnd").Value = 1;
                    Ui.Find<CheckBox>(f, "chkEndEnd").Checked = true;
                    Ui.Find<TextBox>(f, "txtAfter").Text = "XY";
                    Ui.Find<Button>(f, "btnOK").PerformClick();
                });
                Assert.Equal("A-0XY", dg["FCode", 1].Value);
            }
        }

        // A node of the group tree shows the rows with its value; the empty value of a numeric column, its nulls.
        [Fact]
        public void GroupTreeFiltersRows()
        {
            Form host;
            DataTable dt = Parts();
            dt.Rows.Add("C-001", "挡圈", "C", null, 1.0, 0.0);
            DataGridViewBrowse b = Browse(dt, out host);
            using (host)
            {
                b.SetData(dt.DefaultView, "FQty", false);
                TreeView tv = (TreeView)Ui.Field(b, "tvType");
                TreeNodeCollection nodes = tv.Nodes[0].Nodes;
                Assert.Equal(new[] { "", "2", "4", "10" }, new[] { nodes[0].Text, nodes[1].Text, nodes[2].Text, nodes[3].Text });
                Ui ui = new Ui();
                ui.Run(() => tv.SelectedNode = nodes[2]);
                Assert.Equal("A-002", Assert.Single(b.dvAllData.Cast<DataRowView>())["FCode"]);
                ui.Run(() => tv.SelectedNode = nodes[0]);
                Assert.Empty(ui.Messages);
                Assert.Equal("C-001", Assert.Single(b.dvAllData.Cast<DataRowView>())["FCode"]);
            }
        }

        // frmComp: a formula column for the rows a condition picks, and "<>" for the others.
        [Fact]
        public void FormulaColumn()
        {
            Form host;
            DataGridViewBrowse b = Browse(Parts(), out host);
            using (host)
            {
                Ui ui = new Ui();
                ui.Run(() => Ui.Click(b, "tsbComp"), f =>
                {
                    if (!(f is frmComp))
                        return;
                    DataGridView dgComp = Ui.Find<DataGridView>(f, "dgComp");
                    dgComp.Rows.Add("类型 = \"A\"", "金额 = [数量]*[单价]");
                    dgComp.Rows.Add("类型 <> \"A\"", "金额 = -1");
                    dgComp.SelectAll();
                    Ui.Find<Button>(f, "btnOK").PerformClick();
                });
                Assert.Equal(new[] { "执行计算操作完成" }, ui.Messages);
                DataGridView dg = Grid(b);
                Assert.Equal(7.0, dg["FAmount", 0].Value);
                Assert.Equal(5.0, dg["FAmount", 1].Value);
                Assert.Equal(-1.0, dg["FAmount", 2].Value);
            }
        }

        // Export to Excel, change the grid, import the workbook back: rows only in the workbook are added,
        // changed rows are updated, rows only in the grid are deleted (kept, IsDelRow off). Empty keys fall back
        // to the first column. A file that is not a workbook is reported and leaves the grid as it is.
        [Fact]
        public void ExportAndImportExcelColoursChanges()
        {
            Form host;
            DataTable dt = Parts();
            DataGridViewBrowse b = Browse(dt, out host);
            using (host)
            {
                b.Key1 = b.Key2 = "";
                b.IsDelRow = false;
                Ui ui = new Ui();
                ui.FilePath = Path.Combine(Path.GetTempPath(), "uc_browse.xls");
                File.Delete(ui.FilePath);
                ui.Run(() => Ui.Click(b, "tsbOutExcel"));
                Assert.True(File.Exists(ui.FilePath));

                dt.Rows[1]["FQty"] = 40;
                dt.Rows[0].Delete();
                dt.Rows.Add("C-001", "挡圈", "C", 1, 1.0, 0.0);
                ui.Run(() => Ui.Click(b, "tsbExcelIn"));

                int add, update, del, man;
                new DgvAddUpdateDelInSet().GetColorConfig(out add, out update, out del, out man);
                DataGridView dg = Grid(b);
                Assert.Equal(4, dg.Rows.Count);
                foreach (DataGridViewRow row in dg.Rows)
                {
                    string code = (string)row.Cells["FCode"].Value;
                    int expected = code == "A-001" ? add : code == "A-002" ? update : code == "C-001" ? del : Color.Empty.ToArgb();
                    Assert.True(expected == row.DefaultCellStyle.BackColor.ToArgb(), code);
                }
                Assert.Equal(4, dg["FQty", 1].Value);

                File.WriteAllText(ui.FilePath, "not a workbook");
                ui.Messages.Clear();
                ui.Run(() => Ui.Click(b, "tsbExcelIn"));
                Assert.Single(ui.Messages);
                Assert.Equal(4, dg.Rows.Count);
            }
        }
    }
}
