/*
 * Tests the TsrOpe toolbar on a grid bound to a DataTable: quick filter text, the advanced search
 * dialog, text replace and writing one value into selected cells. Bind builds a shown form holding
 * the grid and toolbar, and Pick chooses a column in the search dialog's field lists by caption.
 * The tests open a dialog by clicking a private toolbar item inside Ui.Run, fill its controls in
 * the handler, then check the grid's rows and values, the count label or the Save button. Row
 * values follow Ui.Table's column order FCode, FName, FType, FQty, FPrice, FAmount.
 */
using System.Data;
using System.Windows.Forms;
using PELRADOR.Common.UC.TsrList;
using Xunit;

namespace PELRADOR.Tests.UC
{
    /// <summary>TsrOpe on a grid bound to a DataTable: quick filter, advanced search, replace and multi-edit.</summary>
    public class TsrOpeTests
    {
        /// <summary>
        /// The grid is added before the toolbar; WinForms docks the later-added control first, so
        /// the top-docked toolbar takes its strip and the grid fills the rest.
        /// </summary>
        private static TsrOpe Bind(DataTable dt, out DataGridView dgv, out Form host)
        {
            Panel panel = new Panel();
            host = Ui.Host(panel);
            TsrOpe tsr = new TsrOpe();
            dgv = new DataGridView();
            dgv.Dock = DockStyle.Fill;
            tsr.Dock = DockStyle.Top;
            panel.Controls.Add(dgv);
            panel.Controls.Add(tsr);
            // Without the new-row placeholder, Rows.Count equals the number of table rows the
            // filters keep.
            dgv.AllowUserToAddRows = false;
            tsr.Dgv = dgv;
            dgv.DataSource = dt;
            return tsr;
        }

        private static void Pick(ComboBox cmb, string headerText)
        {
            foreach (object item in cmb.Items)
                if (item is DataGridViewColumn && ((DataGridViewColumn)item).HeaderText == headerText)
                    cmb.SelectedItem = item;
        }

        // An "or" search (frmSearch) is added onto the quick filter as one term: it narrows the quick filter's
        // rows instead of adding rows outside it.
        [Fact]
        public void SearchOrTermsNarrowQuickFilter()
        {
            DataGridView dgv;
            Form host;
            TsrOpe tsr = Bind(Ui.Table(new object[] { "A-001", "螺栓", "A", 2, 3.5, 0.0 },
                new object[] { "A-002", "螺母", "A", 4, 1.25, 0.0 },
                new object[] { "B-001", "垫圈", "B", 10, 0.5, 0.0 }), out dgv, out host);
            using (host)
            {
                ((ToolStripTextBox)Ui.Field(tsr, "tsrTxtKey")).Text = "A-";
                // The quick filter A- keeps A-001 and A-002 and drops B-001.
                Assert.Equal(2, dgv.Rows.Count);
                new Ui().Run(() => Ui.Click(tsr, "tsrBtnSearch"), f =>
                {
                    Pick(Ui.Find<ComboBox>(f, "cmbField0"), "FName");
                    Ui.Find<ComboBox>(f, "cmbOpe0").SelectedIndex = 0;
                    Ui.Find<TextBox>(f, "txtValue0").Text = "螺栓";
                    Ui.Find<Button>(f, "btnAddCondition").PerformClick();
                    // Index 1 of the relation list is the or joining the two conditions.
                    Ui.Find<ComboBox>(f, "cmbRelation1").SelectedIndex = 1;
                    Pick(Ui.Find<ComboBox>(f, "cmbField1"), "FType");
                    Ui.Find<ComboBox>(f, "cmbOpe1").SelectedIndex = 0;
                    Ui.Find<TextBox>(f, "txtValue1").Text = "B";
                    Ui.Find<Button>(f, "btnOK").PerformClick();
                });
                // Alone, FName 螺栓 or FType B would match A-001 and B-001; as one term added to the
                // quick filter it keeps only A-001, since B-001 fails A-.
                Assert.Single(dgv.Rows);
                Assert.Equal("A-001", dgv[0, 0].Value);
                // The count label follows the filtered rows.
                Assert.Equal("1", ((ToolStripLabel)Ui.Field(tsr, "tsrLblCount")).Text);
            }
        }

        // "包含" on a numeric column matches the typed number inside the values: 1 finds the quantity 10.
        [Fact]
        public void SearchContainsOnNumericColumn()
        {
            DataGridView dgv;
            Form host;
            TsrOpe tsr = Bind(Ui.Table(new object[] { "A-001", "螺栓", "A", 2, 3.5, 0.0 },
                new object[] { "B-001", "垫圈", "B", 10, 0.5, 0.0 }), out dgv, out host);
            using (host)
            {
                new Ui().Run(() => Ui.Click(tsr, "tsrBtnSearch"), f =>
                {
                    Pick(Ui.Find<ComboBox>(f, "cmbField0"), "FQty");
                    // Index 5 of the operator list is the 包含 operator named in the test comment.
                    Ui.Find<ComboBox>(f, "cmbOpe0").SelectedIndex = 5;
                    Ui.Find<TextBox>(f, "txtValue0").Text = "1";
                    Ui.Find<Button>(f, "btnOK").PerformClick();
                });
                // The quantity 2 does not contain 1 while 10 does, so only B-001 remains.
                Assert.Single(dgv.Rows);
                Assert.Equal("B-001", dgv[0, 0].Value);
            }
        }

        // frmReplace replaces text in the selected cells of a bound grid (their column's type, not the cell's, which
        // Mono gives as Object); frmMultiEdit writes one value into them. Both turn on Save.
        [Fact]
        public void ReplaceAndMultiEditSelectedCells()
        {
            DataGridView dgv;
            Form host;
            TsrOpe tsr = Bind(Ui.Table(new object[] { "A-001", "螺栓", "A", 2, 3.5, 0.0 },
                new object[] { "A-002", "螺母", "A", 4, 1.25, 0.0 }), out dgv, out host);
            using (host)
            {
                // Clearing first drops the cell the grid selects by default, so only the two FName
                // cells are changed.
                dgv.ClearSelection();
                dgv["FName", 0].Selected = dgv["FName", 1].Selected = true;
                new Ui().Run(() => Ui.Click(tsr, "tsrBtnReplace"), f =>
                {
                    // 螺 occurs in both names, giving 钉栓 and 钉母.
                    Ui.Find<ComboBox>(f, "cmbOldValue").Text = "螺";
                    Ui.Find<ComboBox>(f, "cmbNewValue").Text = "钉";
                    Ui.Find<Button>(f, "btnOK").PerformClick();
                });
                Assert.Equal("钉栓", dgv["FName", 0].Value);
                Assert.Equal("钉母", dgv["FName", 1].Value);
                Assert.True(((ToolStripButton)Ui.Field(tsr, "tsrBtnSave")).Enabled);

                // Only row 1's FType is selected; row 0 keeping A shows that unselected cells are
                // not written.
                dgv.ClearSelection();
                dgv["FType", 1].Selected = true;
                new Ui().Run(() => Ui.Click(tsr, "tsrBtnEdit"), f =>
                {
                    Ui.Find<TextBox>(f, "txtValue").Text = "C";
                    Ui.Find<Button>(f, "btnOK").PerformClick();
                });
                Assert.Equal("A", dgv["FType", 0].Value);
                Assert.Equal("C", dgv["FType", 1].Value);
            }
        }
    }
}
