using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Interop;
using PELRADOR.Tools.FonRep;
using PELRADOR.Tools.FonRep.UI;
using Xunit;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;
using Application = System.Windows.Forms.Application;

namespace PELRADOR.Tests.CADEx
{
    public class HostTests
    {
        // A drawing with a text style whose font is missing, and a folder of fonts on the host's support path.
        static string Setup()
        {
            string dir = Path.Combine(Path.GetTempPath(), "cadex_" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "simplex.shx"), "AutoCAD-86 unifont 1.0\n");
            File.WriteAllText(Path.Combine(dir, "txt.shx"), "AutoCAD-86 shapes 1.0\n");
            File.WriteAllText(Path.Combine(dir, "hztxta.shx"), "AutoCAD-86 bigfont 1.0\n");
            ((AcadApplication)AcApp.AcadApplication).Preferences.Files.SupportPath = dir;
            string drawing = Path.Combine(dir, "d.dwg");
            File.WriteAllText(drawing, "STYLE name=S1 font=missing.shx\nTEXT pos=0,0 height=3 style=S1 text=\"x\"\n");
            return drawing;
        }

        // The host's start (AcadHost.exe drawing) with the command lines typed; while it runs, the font dialog is
        // confirmed and any other window is closed (the report too, at the end). Gives the host's output.
        static string Host(string drawing, string typed)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible);
                if (f is frmFont) ((Button)f.AcceptButton).PerformClick();
                else if (f != null) f.Close();
            };
            Console.SetOut(output);
            CommandLine.Input = new StringReader(typed);
            timer.Start();
            try { System.Reflection.Assembly.Load("AcadHost").EntryPoint.Invoke(null, new object[] { new[] { drawing } }); }
            finally { timer.Dispose(); Console.SetOut(console); }
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
            return output.ToString();
        }

        static string Font(string drawing, string style)
        {
            Database db = new Database(false, true);
            db.ReadDwgFile(drawing, FileShare.Read, false, "");
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                TextStyleTable tst = (TextStyleTable)tr.GetObject(db.TextStyleTableId, OpenMode.ForRead);
                return ((TextStyleTableRecord)tr.GetObject(tst[style], OpenMode.ForRead)).FileName;
            }
        }

        // Cmd's instance commands first run the licence check, which the registration stand-in refuses: VDR writes
        // nothing and VT, with a font choice kept, changes no style.
        [Fact]
        public void InstanceCommandRefusedByLicenceCheck()
        {
            string drawing = Setup();
            CADFonts.CFont = new CFont { UniFont = "simplex.shx", BigFont = "hztxta.shx" };
            string output = Host(drawing, "VDR\nVT\nQSAVE\n");

            Assert.Contains("Command: VT", output);
            Assert.DoesNotContain("********VDR", output);
            Assert.DoesNotContain("Unknown command", output);
            Assert.Equal("missing.shx", Font(drawing, "S1"));
        }

        // FCR typed in the host: the style naming a missing font gets the font chosen in the dialog.
        [Fact]
        public void FcrGivesTheMissingFontStyleTheChosenFont()
        {
            string drawing = Setup();
            string output = Host(drawing, "FCR\nQSAVE\n");

            Assert.DoesNotContain("Unhandled exception", output);
            Assert.Equal("simplex.shx", Font(drawing, "S1"));
            Assert.Equal("simplex.shx", CADFonts.CFont.UniFont);
        }
    }
}
