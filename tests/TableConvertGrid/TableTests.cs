using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using PELRADOR.Tools.TableConvertGrid;
using Xunit;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;
using Application = System.Windows.Forms.Application;

namespace PELRADOR.Tests.TableConvertGrid
{
    public class TableTests
    {
        // A 2 x 2 table drawn with lines (columns 20 and 40 wide, rows 10 high) and one text per cell.
        const string Drawing = "LINE start=0,0 end=60,0\nLINE start=0,10 end=60,10\nLINE start=0,20 end=60,20\n"
            + "LINE start=0,0 end=0,20\nLINE start=20,0 end=20,20\nLINE start=60,0 end=60,20\n"
            + "TEXT pos=2,12 height=3 text=\"A\"\nTEXT pos=22,12 height=3 text=\"B\"\n"
            + "TEXT pos=2,2 height=3 text=\"C\"\nTEXT pos=22,2 height=3 text=\"D\"\n";

        static string Folder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tt_" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        // TT: the table is picked by a window (its corners are the command-line answers) and shown in the grid.
        static Form OpenTable(Document doc)
        {
            CommandLine.Input = new StringReader("-1,-1\n61,21\n");
            new CadTableCommands().OpeCadTable();
            return Application.OpenForms.OfType<FrmTableData>().Last();
        }

        static IEnumerable<Control> All(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in All(x)) yield return y;
            }
        }

        static DataGridView Grid(Form f) { return All(f).OfType<DataGridView>().Single(); }

        static string[][] Cells(DataGridView g)
        {
            return g.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray()).ToArray();
        }

        static void Click(Form f, string text)
        {
            All(f).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).First(i => i.Text == text).PerformClick();
        }

        // Answers the windows shown while the action runs: a file dialog takes the next file (null: Cancel), a
        // message box is noted and closed, another window goes once to step (posted, so what it opens runs its loop).
        static List<string> Answer(Action action, Queue<string> files, Action<Form> step = null)
        {
            List<string> messages = new List<string>();
            DateTime end = DateTime.Now.AddSeconds(20);
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible);
                if (f == null) return;
                string type = f.GetType().Name;
                if (DateTime.Now > end) f.Close();
                else if (type == "MessageBoxForm")
                {
                    messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    f.Close();
                }
                else if (type == "DialogForm")
                {
                    string file = files.Dequeue();
                    if (file != null)
                        All(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                    All(f).OfType<Button>().First(b => file == null ? b.Text == "Cancel" : b.Text == "Save" || b.Text == "Open").PerformClick();
                }
                else if (step != null && !(f is FrmTableData)) { f.BeginInvoke(step, f); step = null; }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return messages;
        }

        // The drawn table comes into the grid by rows and columns (widths from the column lines); a new row added in
        // the grid is left out when the table is drawn back: the set-up window takes the widths, row and text
        // heights as distances from the command line, then the table is drawn at the picked point.
        [Fact]
        public void TableReadIntoGridAndDrawnBack()
        {
            string path = Path.Combine(Folder(), "t.dwg");
            File.WriteAllText(path, Drawing);
            Document doc = AcApp.DocumentManager.Open(path, false);
            Form f = OpenTable(doc);
            DataGridView g = Grid(f);
            Assert.Equal(new[] { new[] { "A", "B" }, new[] { "C", "D" } }, Cells(g));
            Assert.Equal(new[] { 80, 160 }, g.Columns.Cast<DataGridViewColumn>().Select(c => c.Width));
            Click(f, "新增");
            Assert.True(g.Rows[g.Rows.Count - 1].IsNewRow);

            int before;
            using (Transaction tr = doc.TransactionManager.StartTransaction())
                before = ((BlockTableRecord)tr.GetObject(doc.Database.CurrentSpaceId, OpenMode.ForRead)).Cast<ObjectId>().Count();
            CommandLine.Input = new StringReader("20\n40\n10\n3\n100,0\n");
            List<string> messages = Answer(() => Click(f, "插入表格"), new Queue<string>(), w =>
            {
                DataGridView wh = Grid(w);
                wh.Rows[0].Cells[0].Selected = wh.Rows[0].Cells[1].Selected = true;
                foreach (string name in new[] { "btnSelectDis", "btnRowH", "btnTextH", "btnInsert" })
                    All(w).OfType<Button>().Single(b => b.Name == name).PerformClick();
            });
            f.Close();

            Assert.Empty(messages);
            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                List<Entity> added = ((BlockTableRecord)tr.GetObject(doc.Database.CurrentSpaceId, OpenMode.ForRead)).Cast<ObjectId>()
                    .Skip(before).Select(id => (Entity)tr.GetObject(id, OpenMode.ForRead)).ToList();
                Assert.Equal(new[] { "A@101,-8", "B@121,-8", "C@101,-18", "D@121,-18" },
                    added.OfType<DBText>().Select(t => t.TextString + "@" + t.Position.X + "," + t.Position.Y));
                Assert.Equal(3, added.OfType<Line>().Count(l => l.StartPoint.Y == l.EndPoint.Y && l.EndPoint.X - l.StartPoint.X == 60));
                Assert.Equal(new[] { 100.0, 120, 160, 100, 120, 160 }, added.OfType<Line>().Where(l => l.StartPoint.X == l.EndPoint.X).Select(l => l.StartPoint.X));
            }
        }

        // A table whose border is one closed polyline keeps its first column: the closing side is a column line too.
        [Fact]
        public void TableWithClosedPolylineBorder()
        {
            string path = Path.Combine(Folder(), "t.dwg");
            File.WriteAllText(path, "LWPOLYLINE closed=1 vertices=0,0;60,0;60,20;0,20\nLINE start=0,10 end=60,10\n"
                + "LINE start=20,0 end=20,20\n" + Drawing.Substring(Drawing.IndexOf("TEXT")));
            Form f = OpenTable(AcApp.DocumentManager.Open(path, false));
            Assert.Equal(new[] { new[] { "A", "B" }, new[] { "C", "D" } }, Cells(Grid(f)));
            f.Close();
        }

        // 009 on its own (a WinExe): Program.Main shows FrmTableData and returns when it is closed.
        [Fact]
        public void ProgramStartsTableWindow()
        {
            FrmTableData shown = null;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                shown = Application.OpenForms.OfType<FrmTableData>().LastOrDefault(x => x.Visible);
                if (shown != null) { timer.Stop(); shown.Close(); }
            };
            timer.Start();
            try { typeof(FrmTableData).Assembly.EntryPoint.Invoke(null, null); }
            finally { timer.Dispose(); }
            Assert.NotNull(shown);
        }

        // The grid goes out to an .xls and comes back in from it; an import whose file dialog is cancelled keeps
        // the grid as it is.
        [Fact]
        public void GridExportedAndImported()
        {
            string dir = Folder();
            string path = Path.Combine(dir, "t.dwg");
            File.WriteAllText(path, Drawing);
            Form f = OpenTable(AcApp.DocumentManager.Open(path, false));
            DataGridView g = Grid(f);
            string xls = Path.Combine(dir, "t.xls");

            List<string> messages = Answer(() => Click(f, "导出"), new Queue<string>(new[] { xls }));
            Assert.True(File.Exists(xls));
            Assert.StartsWith("不能打开文件！", Assert.Single(messages));

            g.Rows[0].Cells[0].Value = "X";
            Answer(() => Click(f, "导入"), new Queue<string>(new string[] { null }));
            Assert.Equal("X", Cells(g)[0][0]);

            Answer(() => Click(f, "导入"), new Queue<string>(new[] { xls }));
            Assert.Equal(new[] { new[] { "A", "B" }, new[] { "C", "D" } }, Cells(g));
            f.Close();
        }
    }
}
