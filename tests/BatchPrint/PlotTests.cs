using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using CADBatchPrint.UI;
using PELRADOR.Common.DAL.Frm;
using Xunit;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;
using Application = System.Windows.Forms.Application;

namespace PELRADOR.Tests.BatchPrint
{
    public class PlotTests
    {
        // A folder for drawings and plots.
        static string Folder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "bpr_" + Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(dir, "out"));
            return dir;
        }

        // BPR's form over a new drawing, the only one open (the form's timer ends when one drawing is left).
        static frmPlot NewForm(string drawing)
        {
            foreach (Document d in AcApp.DocumentManager) d.CloseAndDiscard();
            CommandLine.Start(drawing);
            frmPlot f = new frmPlot();
            AcApp.ShowModelessDialog(f);
            return f;
        }

        static IEnumerable<Control> All(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in All(x)) yield return y;
            }
        }

        static T Get<T>(Form f, string name) where T : Control { return All(f).OfType<T>().Single(c => c.Name == name); }

        // The output folder through the folder dialog (Mono's: its owner takes the path, then OK).
        static void ChooseFolder(frmPlot f, string path)
        {
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                Form d = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && x.GetType().Name == "DialogForm");
                if (d == null) return;
                ((FolderBrowserDialog)d.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d)).SelectedPath = path;
                d.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
            };
            t.Start();
            Get<CheckBox>(f, "chkPlotToFile").Checked = true;
            Get<Button>(f, "btnSelectPath").PerformClick();
            t.Dispose();
        }

        // Runs the action; message boxes it shows are noted and closed.
        static List<string> Boxes(Action action)
        {
            List<string> texts = new List<string>();
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                foreach (Form m in Application.OpenForms.Cast<Form>().Where(x => x.Visible && x.GetType().Name == "MessageBoxForm").ToList())
                {
                    texts.Add((string)m.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m));
                    m.Close();
                }
            };
            t.Start();
            try { action(); }
            finally { t.Dispose(); }
            return texts;
        }

        // Typed input that gives no line: it ends when the event is set (or after 20 s).
        class NoLine : TextReader
        {
            public readonly ManualResetEvent End = new ManualResetEvent(false);
            public override string ReadLine() { End.WaitOne(20000); return null; }
        }

        // Print in the open form while the host waits for a typed line; the input ends once the form's timer has
        // closed the form. Gives the command-line output and the report.
        static string Print(frmPlot f, out string report)
        {
            NoLine input = new NoLine();
            f.FormClosed += (s, e) => input.End.Set();
            CommandLine.Input = input;
            f.BeginInvoke((MethodInvoker)Get<Button>(f, "btnPrint").PerformClick);
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try { Assert.Empty(Boxes(CommandLine.Run)); }
            finally { Console.SetOut(console); }
            Assert.False(f.Visible);
            FrmLongInfo info = Application.OpenForms.OfType<FrmLongInfo>().Last();
            report = info.Controls.OfType<TextBox>().Single().Text;
            info.Close();
            return output.ToString();
        }

        // The form lists the stand-in's devices, media and style sheets; each drawing in the list (paths as the
        // file dialog gives them) is opened, plotted by extents to a file in the chosen folder on the media its
        // extents fit (A3, A4), saved and closed; one that no media holds is reported so.
        [Fact]
        public void DrawingFilesPlottedOnFittingMedia()
        {
            string dir = Folder();
            File.WriteAllText(Path.Combine(dir, "a.dwg"), "LINE start=0,0 end=400,280\n");
            File.WriteAllText(Path.Combine(dir, "b.dwg"), "LINE start=0,0 end=200,150\n");
            File.WriteAllText(Path.Combine(dir, "c.dwg"), "LINE start=0,0 end=5000,3000\n");
            frmPlot f = NewForm(Path.Combine(dir, "c.dwg"));
            ComboBox devices = Get<ComboBox>(f, "cmbDevices");
            Assert.Equal(new[] { "None", "DWG To PDF.pc3", "Text Plotter.pc3" }, devices.Items.Cast<string>());
            Assert.Contains("monochrome.ctb", Get<ComboBox>(f, "comPlotTypeList").Items.Cast<string>());
            devices.SelectedItem = "DWG To PDF.pc3";
            Assert.Contains("ISO full bleed A3 (420.00 x 297.00 MM)", Get<ComboBox>(f, "cmbMediaList").Items.Cast<string>());

            // A region search that finds nothing, then back to files: file mode again.
            Get<RadioButton>(f, "radSelect").Checked = true;
            Get<Button>(f, "btnFrameArea").PerformClick();
            Get<RadioButton>(f, "radFile").Checked = true;
            ListBox list = Get<ListBox>(f, "lstFile");
            foreach (string n in new[] { "a", "b", "c" }) list.Items.Add(Path.Combine(dir, n + ".dwg"));
            ChooseFolder(f, Path.Combine(dir, "out"));
            string report;
            Print(f, out report);

            Assert.Equal(2, report.Split(new[] { "打印完成" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("3000 x 5000,没有找到合适的图纸尺寸", report);
            string[] a = File.ReadAllLines(Path.Combine(dir, "out", "a.pdf"));
            Assert.Contains("DEVICE DWG To PDF.pc3", a);
            Assert.Contains("MEDIA ISO_full_bleed_A3_(420.00_x_297.00_MM) 420 x 297 mm", a);
            Assert.Contains("OFFSET Center", a);
            Assert.Contains("AREA Extents 0,0 400,280", a);
            Assert.Contains("MEDIA ISO_full_bleed_A4_(297.00_x_210.00_MM) 297 x 210 mm", File.ReadAllLines(Path.Combine(dir, "out", "b.pdf")));
            Assert.Equal(1, AcApp.DocumentManager.Count);
        }

        // The regions marked in the drawing (FrameData) are plotted by window on the media chosen, with the offsets
        // typed; a print refused for a drawing's path in the list, for lacking a path, then for a wrong offset, plots
        // once corrected and does not plot its regions twice; with "plot to file" off nothing is written; media that
        // none holds is reported.
        [Fact]
        public void MarkedRegionsPlottedByWindow()
        {
            string dir = Folder();
            string drawing = Path.Combine(dir, "r.dwg");
            File.WriteAllText(drawing, "LWPOLYLINE closed=1 vertices=0,0;420,0;420,297;0,297\n  XDATA app=FrameData 1000=\"A3\"\n"
                + "LWPOLYLINE closed=1 vertices=500,0;920,0;920,297;500,297\n  XDATA app=FrameData 1000=\"A3\"\n"
                + "CIRCLE center=600,100 radius=20\n");
            Func<frmPlot> regions = () =>
            {
                frmPlot p = NewForm(drawing);
                Get<ComboBox>(p, "cmbDevices").SelectedItem = "Text Plotter.pc3";
                Get<CheckBox>(p, "chkAutoSelFrame").Checked = false;
                Get<ComboBox>(p, "cmbMediaList").SelectedIndex = 1;
                Get<RadioButton>(p, "radSelect").Checked = true;
                Get<Button>(p, "btnFrameArea").PerformClick();
                return p;
            };
            frmPlot f = regions();
            Assert.Equal(new[] { "(0,0,0) (420,297,0)", "(500,0,0) (920,297,0)" }, Get<ListBox>(f, "lstFile").Items.Cast<string>());
            Get<CheckBox>(f, "chkCenter").Checked = false;
            Get<TextBox>(f, "txtXOffset").Text = "abc";
            Get<ListBox>(f, "lstFile").Items.Add(drawing);
            Assert.Equal(new[] { "选择文件操作和当前文件操作，一次只能选择一种执行,请移除路径格式的行数据" }, Boxes(Get<Button>(f, "btnPrint").PerformClick));
            Get<ListBox>(f, "lstFile").Items.Remove(drawing);

            Get<CheckBox>(f, "chkPlotToFile").Checked = true;
            Assert.Equal(new[] { "请选择打印文件路径！" }, Boxes(Get<Button>(f, "btnPrint").PerformClick));

            ChooseFolder(f, Path.Combine(dir, "out"));
            Assert.Equal(new[] { "X和Y偏移量必须是数字！" }, Boxes(Get<Button>(f, "btnPrint").PerformClick));
            Get<TextBox>(f, "txtXOffset").Text = "5";
            string report, output = Print(f, out report);

            Assert.Equal(2, output.Split(new[] { "Plot written to" }, StringSplitOptions.None).Length - 1);
            string[] second = File.ReadAllLines(Path.Combine(dir, "out", "(500,0,0) (920,297,0).plt"));
            Assert.Contains("AREA Window 500,0 920,297", second);
            Assert.Contains("MEDIA ISO_A3_(297.00_x_420.00_MM) 297 x 420 mm", second);
            Assert.Contains("OFFSET 5,0", second);
            Assert.Single(second, l => l.StartsWith("ENTITY CIRCLE"));
            Assert.DoesNotContain(File.ReadAllLines(Path.Combine(dir, "out", "(0,0,0) (420,297,0).plt")), l => l.StartsWith("ENTITY CIRCLE"));

            f = regions();
            ChooseFolder(f, Path.Combine(dir, "out2"));
            Get<CheckBox>(f, "chkPlotToFile").Checked = false;
            output = Print(f, out report);
            Assert.Equal(2, output.Split(new[] { "(no file written)" }, StringSplitOptions.None).Length - 1);
            Assert.False(Directory.Exists(Path.Combine(dir, "out2")));

            f = regions();
            Get<CheckBox>(f, "chkAutoSelFrame").Checked = true;
            Print(f, out report);
            Assert.Contains("297 x 920,没有找到合适的图纸尺寸", report);
        }
    }
}
