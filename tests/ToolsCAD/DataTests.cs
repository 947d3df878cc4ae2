/*
 * Adds extended data and a keyed record to a plain line through the add-data window, lists them
 * with XD, then clears data and records. F1 starts with FrameData, a record and colour 1, so the
 * clearing steps show their effect against an object that was left alone.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using PELRADOR.Common.DAL;
using PELRADOR.Tools.CAD;
using PELRADOR.Tools.CAD.UI;
using Xunit;
using static PELRADOR.Tests.ToolsCAD.Tools;

namespace PELRADOR.Tests.ToolsCAD
{
    // Extended data and records: add (AXD, AEXD), show (XD), clear (CDA, CEDA).
    public class DataTests
    {
        /// <summary>
        /// Runs the tool while the window it opens is filled with the name and value and confirmed.
        /// </summary>
        static void AddData(Action tool, string name, string value)
        {
            Ui<frmAddData>(tool, f =>
            {
                Ctl<TextBox>(f, "txtName").Text = name;
                Ctl<TextBox>(f, "txtValue").Text = value;
                Ctl<Button>(f, "btnOK").PerformClick();
            });
        }

        [Fact]
        public void AddShowAndClearData()
        {
            Document doc = Open(
                "LINE handle=F1 start=0,0,0 end=10,0,0 color=1",
                "  XDATA app=FrameData 1000=\"frame\"",
                "  XRECORD key=K 1=\"old\"",
                "LINE handle=F2 start=0,5,0 end=10,5,0");
            Input("F2");
            AddData(() => new XDataOrEXData().AddXData(), "App1", "v1");
            Input("F2");
            AddData(() => new XDataOrEXData().AddEXData(), "K2", "v2");
            // After returns the saved lines that follow F2, where its data and records are
            // written.
            string[] after = After(Saved(doc), "F2");
            Assert.Contains(after, l => l.Contains("XDATA app=\"App1\" 1000=\"v1\""));
            Assert.Contains(after, l => l.Contains("XRECORD key=\"K2\" 1=\"v2\""));

            // XD writes each application with its value.
            TextWriter stdout = Console.Out;
            // Console output is captured to read what GetXData writes, and restored in finally so
            // later output still reaches the console.
            StringWriter shown = new StringWriter();
            Console.SetOut(shown);
            try
            {
                Input("F2");
                new XDataOrEXData().GetXData();
            }
            finally
            {
                Console.SetOut(stdout);
            }
            // The application name App1 is written in capitals, followed by its value on a
            // tab-indented line.
            Assert.Contains("\nAPP1\n\t\tv1", shown.ToString());

            // CDA takes the data off a framed object and gives it the clearing colour; CEDA does so for records.
            Input("F1 F2");
            new XDataOrEXData().ToClearXData(true);
            string[] dwg = Saved(doc);
            Assert.DoesNotContain(After(dwg, "F1"), l => l.Contains("XDATA"));
            Assert.Equal(ConfigInfo.ClearXDataColor.ToString(), Val(Obj(dwg, "F1"), "color"));
            // F2, carrying no FrameData, keeps its App1 data, so the data clear here acted on F1
            // only.
            Assert.Contains(After(dwg, "F2"), l => l.Contains("XDATA app=\"App1\""));

            Input("F2");
            // The record clear takes K2 off F2 although F2 has no FrameData, and recolours it.
            new XDataOrEXData().ToClearXData(false);
            dwg = Saved(doc);
            Assert.DoesNotContain(After(dwg, "F2"), l => l.Contains("XRECORD"));
            Assert.Equal(ConfigInfo.ClearEXDataColor.ToString(), Val(Obj(dwg, "F2"), "color"));
        }
    }
}
