// The libraries' part: `Grid.exe` opens one window over a small table: UC's DataGridViewBrowse named Grid (its grid
// config window reads Config\DgConfig\Grid.xml), a TsrOpe joined to the browse's grid, and two items on the TsrOpe
// that open REP's frmExcel and DgvToExcel.OutToExcel on that grid.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using PELRADOR.Common.REP;
using PELRADOR.Common.UC.DataGridViewBrowse;
using PELRADOR.Common.UC.TsrList;

namespace Grid
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("FCode", typeof(string));
            dt.Columns.Add("FName", typeof(string));
            dt.Columns.Add("FType", typeof(string));
            dt.Columns.Add("FQty", typeof(int));
            dt.Rows.Add("A-001", "螺栓", "A", 2);
            dt.Rows.Add("A-002", "螺母", "A", 4);
            dt.Rows.Add("B-001", "垫圈", "B", 10);

            Form form = new Form { Text = "Grid", Width = 900, Height = 600 };
            DataGridViewBrowse browse = new DataGridViewBrowse { Dock = DockStyle.Fill, GridName = "Grid" };
            TsrOpe tsr = new TsrOpe { Dock = DockStyle.Top };
            tsr.Items.Add("frmExcel", null, (s, e) => new frmExcel(browse.dg, "Grid").Show());
            tsr.Items.Add("OutToExcel", null, (s, e) => DgvToExcel.OutToExcel(browse.dg, "Grid", new Dictionary<string, string>(), false));
            form.Controls.Add(browse);
            form.Controls.Add(tsr);
            tsr.Dgv = browse.dg;
            browse.SetData(dt.DefaultView, "FType", false);
            Application.Run(form);
        }
    }
}
