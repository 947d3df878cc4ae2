using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NPOI.SS.UserModel;

namespace PELRADOR.Tests.REP
{
    /// <summary>
    /// Answers the windows the code opens while a test runs, from a timer: a file dialog gets the next queued path,
    /// a message box is noted as "caption|text" and closed, an exception window is noted and closed; otherwise Step
    /// runs (posted, to drive the form under test).
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        public readonly Queue<string> Files = new Queue<string>();
        public readonly List<string> Messages = new List<string>();
        public Action Step;
        readonly Timer timer = new Timer { Interval = 50 };

        public Dialogs()
        {
            timer.Tick += Tick;
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }

        void Tick(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
            {
                string type = f.GetType().Name;
                if (type == "MessageBoxForm")
                {
                    Messages.Add(f.Text + "|" + f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    f.Controls.OfType<Button>().First().PerformClick();
                    return;
                }
                if (type == "FrmException")
                {
                    Messages.Add("FrmException");
                    f.Close();
                    return;
                }
                if (type == "DialogForm")
                {
                    List<Control> all = All(f).ToList();
                    all.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = Files.Dequeue();
                    all.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
                    return;
                }
            }
            // Posted, so that windows Step opens run their own loop while the timer goes on ticking.
            Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
            if (Step != null && top != null) top.BeginInvoke(Step);
        }

        static IEnumerable<Control> All(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in All(x)) yield return y;
            }
        }

        /// <summary>A new folder for a test's files.</summary>
        public static string Folder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "rep-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static IWorkbook Read(string path)
        {
            using (FileStream fs = File.OpenRead(path)) return WorkbookFactory.Create(fs);
        }

        public static void Write(IWorkbook book, string path)
        {
            using (FileStream fs = File.Create(path)) book.Write(fs, false);
        }

        public static string Text(ISheet sheet, int row, int col)
        {
            IRow r = sheet.GetRow(row);
            ICell c = r == null ? null : r.GetCell(col);
            return c == null || c.CellType == CellType.Blank ? null : c.CellType == CellType.Numeric ? c.NumericCellValue.ToString() : c.StringCellValue;
        }
    }
}
