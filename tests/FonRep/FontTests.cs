using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Interop;
using PELRADOR.Common.DAL.Frm;
using PELRADOR.Tools.FonRep;
using PELRADOR.Tools.FonRep.UI;
using Xunit;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;
using Application = System.Windows.Forms.Application;

namespace PELRADOR.Tests.FonRep
{
    public class FontTests
    {
        // A font folder (a unifont, a shapes font, a big font, an empty .shx and a text file) and a missing
        // folder on the host's support path.
        static string FontFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "fonrep_" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "simplex.shx"), "AutoCAD-86 unifont 1.0\n");
            File.WriteAllText(Path.Combine(dir, "TXT.SHX"), "AutoCAD-86 shapes 1.0\n");
            File.WriteAllText(Path.Combine(dir, "hztxta.shx"), "AutoCAD-86 bigfont 1.0\n");
            File.WriteAllText(Path.Combine(dir, "empty.shx"), "");
            File.WriteAllText(Path.Combine(dir, "readme.txt"), "AutoCAD-86 unifont 1.0\n");
            ((AcadApplication)AcApp.AcadApplication).Preferences.Files.SupportPath = dir + ";" + Path.Combine(dir, "gone");
            return dir;
        }

        const string Styles = "STYLE name=S1 font=missing.shx\nSTYLE name=S2 font=simplex bigfont=gone.shx\n"
            + "STYLE name=TT font=arial.ttf typeface=Arial\n";

        static Document OpenDrawing(string dir, string name)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, Styles);
            return AcApp.DocumentManager.Open(path, false);
        }

        static Dictionary<string, string> Fonts(Database db)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                TextStyleTable tst = (TextStyleTable)tr.GetObject(db.TextStyleTableId, OpenMode.ForRead);
                return tst.Cast<ObjectId>().Select(id => (TextStyleTableRecord)tr.GetObject(id, OpenMode.ForRead))
                    .ToDictionary(r => r.Name, r => r.FileName + "|" + r.BigFontFileName);
            }
        }

        // Runs the job; a timer lets each step in turn act on the form shown on top, until it reports done. A form
        // still open after 20 s is closed, and the test fails.
        static string Drive(Action job, params Func<Form, bool>[] steps)
        {
            int next = 0;
            DateTime end = DateTime.Now.AddSeconds(20);
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible);
                if (f == null) return;
                if (DateTime.Now > end) f.Close();
                else if (next < steps.Length && steps[next](f)) next++;
            };
            timer.Start();
            try { job(); }
            finally { timer.Dispose(); }
            Assert.Equal(steps.Length, next);
            // The report window is shown modeless at the end: its text is the result.
            FrmLongInfo info = Application.OpenForms.OfType<FrmLongInfo>().LastOrDefault();
            if (info == null) return null;
            string text = info.Controls.OfType<TextBox>().Single().Text;
            info.Close();
            return text;
        }

        static bool Ok(Form f) { if (!(f is frmFont)) return false; ((Button)f.AcceptButton).PerformClick(); return true; }

        // FCR: the fonts on the support path are sorted into lists, the dialog's defaults are taken, and the styles
        // whose fonts are missing get them; the report lists them; VT later uses the kept choice.
        [Fact]
        public void CurrentDrawingStylesGetTheChosenFonts()
        {
            string dir = FontFolder();
            Document doc = OpenDrawing(dir, "a.dwg");

            string report = Drive(CADFonts_Ope.RcCurrentFileFonts, Ok);

            Assert.Equal(new[] { "simplex.shx", "txt.shx" }, CADFonts.lstUniFont.OrderBy(x => x));
            Assert.Equal(new[] { "hztxta.shx" }, CADFonts.lstBigFont);
            Assert.Equal("simplex.shx", CADFonts.CFont.UniFont);
            Dictionary<string, string> fonts = Fonts(doc.Database);
            Assert.Equal("simplex.shx|", fonts["S1"]);
            Assert.Equal("simplex|hztxta.shx", fonts["S2"]);
            Assert.Equal("txt.shx|", fonts["Standard"]);
            Assert.Equal("arial.ttf|", fonts["TT"]);
            Assert.Contains("s1", report);
            Assert.Contains("s2", report);
            Assert.DoesNotContain("standard", report);

            // VT: the kept choice on the drawing again finds nothing more to change.
            string again = CADFonts.CheckFonts(doc.Database, CADFonts.CFont);
            Assert.Equal("\r\n" + doc.Database.Filename + "\r\n", again);
        }

        // A font not on the support path is refused and the dialog stays; cancelling it changes nothing.
        [Fact]
        public void UnknownFontRefusedAndCancelChangesNothing()
        {
            string dir = FontFolder();
            Document doc = OpenDrawing(dir, "b.dwg");
            CFont kept = new CFont();
            CADFonts.CFont = kept;

            string report = Drive(CADFonts_Ope.RcCurrentFileFonts,
                f =>
                {
                    if (!(f is frmFont)) return false;
                    ((ComboBox)typeof(frmFont).GetField("comUni", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).Text = "nofont.shx";
                    // The refusal's message box runs its own loop: clicked after this tick.
                    f.BeginInvoke((Action)((Button)f.AcceptButton).PerformClick);
                    return true;
                },
                f => { if (f is frmFont) return false; f.Close(); return true; },
                f => { if (!(f is frmFont)) return false; ((Button)f.CancelButton).PerformClick(); return true; });

            Assert.Null(report);
            Assert.Same(kept, CADFonts.CFont);
            Assert.Equal("missing.shx|", Fonts(doc.Database)["S1"]);
        }

        // A named style is forced to the replacement fonts (its name in any case) even when its fonts exist; a
        // TrueType style is left alone.
        [Fact]
        public void NamedStyleForcedToReplacementFonts()
        {
            string dir = FontFolder();
            new CADFonts((AcadApplication)AcApp.AcadApplication);
            Document doc = OpenDrawing(dir, "c.dwg");
            CFont cfont = new CFont { UniFont = "simplex.shx", BigFont = "hztxta.shx", IsRep = true, FontSty = "standard", UniFontRep = "simplex.shx", BigFontRep = "hztxta.shx" };

            string report;
            using (doc.LockDocument())
                report = CADFonts.CheckFonts(doc.Database, cfont);

            Dictionary<string, string> fonts = Fonts(doc.Database);
            Assert.Equal("simplex.shx|hztxta.shx", fonts["Standard"]);
            Assert.Equal("simplex.shx|", fonts["S1"]);
            Assert.Equal("arial.ttf|", fonts["TT"]);
            Assert.Contains("(指定替换)字体样式名：standard", report);
        }

        // RcFonts: every drawing under the chosen folder (sub-folders too) is checked, fixed and saved; one report.
        [Fact]
        public void FolderOfDrawingsFixedAndSaved()
        {
            string dir = FontFolder();
            AcApp.DocumentManager.Add("acadiso.dwt");
            string sub = Path.Combine(dir, "sub");
            Directory.CreateDirectory(sub);
            File.WriteAllText(Path.Combine(dir, "x.dwg"), Styles);
            File.WriteAllText(Path.Combine(sub, "y.DWG"), Styles);

            string report = Drive(CADFonts_Ope.RcFonts,
                f =>
                {
                    // The folder dialog (Mono's): its owner takes the folder, then OK.
                    FieldInfo owner = f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (owner == null || !(owner.GetValue(f) is FolderBrowserDialog)) return false;
                    ((FolderBrowserDialog)owner.GetValue(f)).SelectedPath = dir;
                    f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                    return true;
                },
                Ok);

            foreach (string file in new[] { Path.Combine(dir, "x.dwg"), Path.Combine(sub, "y.DWG") })
            {
                Database db = new Database(false, true);
                db.ReadDwgFile(file, FileShare.Read, false, "");
                Assert.Equal("simplex.shx|", Fonts(db)["S1"]);
                Assert.Contains(file, report);
            }
        }
    }
}
