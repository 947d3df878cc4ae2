using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using PELRADOR.Tools.CAD;
using PELRADOR.Tools.CAD.UI;
using Xunit;
using static PELRADOR.Tests.ToolsCAD.Tools;

namespace PELRADOR.Tests.ToolsCAD
{
    // Text width (RRA) and text style (VTAT).
    public class TextTests
    {
        // A picked text is widened by the drag over its width; the C window takes paragraph text too, which keeps its
        // height and carries one width code however often it is narrowed, its factor the frame's narrowing. Two
        // references of one block in a window scale their shared attribute definition once, as each attribute.
        [Fact]
        public void RarAttOrTextScalesWidth()
        {
            Document doc = Open(
                "BLOCK name=W base=0,0,0",
                "  ATTDEF tag=NO prompt=\"No\" pos=0,0,0 height=2 width=1 text=\"\"",
                "ENDBLOCK",
                "INSERT handle=D1 name=W pos=0,50,0",
                "  ATTRIB handle=D2 tag=NO pos=0,50,0 height=2 width=1 text=\"7\"",
                "INSERT handle=D3 name=W pos=10,50,0",
                "  ATTRIB handle=D4 tag=NO pos=10,50,0 height=2 width=1 text=\"7\"",
                "TEXT handle=B1 pos=0,0,0 height=2 width=1 text=\"ABCD\"",
                "MTEXT handle=B2 pos=0,20,0 height=2 width=10 text=\"WXYZ\"");
            Input("B1", "0,0", "4,0",
                "C", "-1,15", "50,30", "0,20", "-1,20",
                "C", "-1,15", "50,30", "0,20", "-1,20",
                "C", "-1,45", "30,60", "0,50", "1,50");
            new RarAttOrText().OpeRarAttOrText();

            string[] dwg = Saved(doc);
            Assert.Equal(1.5, Num(Obj(dwg, "B1"), "width"), 9);
            string mtext = Obj(dwg, "B2");
            Assert.Equal(2, Num(mtext, "height"));
            Assert.True(Num(mtext, "width") < 10);
            string contents = Val(mtext, "text");
            Assert.StartsWith("\\W", contents);
            Assert.EndsWith(";WXYZ", contents);
            Assert.Single(contents.Split(';'), s => s.Contains("\\W"));
            Assert.Equal(Num(mtext, "width") / 10, double.Parse(contents.Substring(2, contents.IndexOf(';') - 2)), 9);
            double att = Num(Obj(dwg, "D2"), "width");
            Assert.True(att > 1);
            Assert.Equal(new[] { att, att }, new[] { Num(Obj(dwg, "D4"), "width"), Num(Of(dwg, "ATTDEF").Single(), "width") });
        }

        // Every text in model space takes the chosen style, whose height, width factor and fonts come from the
        // window; paragraph text keeps its frame width.
        [Fact]
        public void ChangeTextStyleEditsAll()
        {
            Document doc = Open(
                "STYLE name=S1 font=\"txt.shx\" xscale=1 size=0",
                "TEXT handle=C1 pos=0,0,0 height=2.5 width=1 text=\"A\"",
                "MTEXT handle=C2 pos=0,10,0 height=2.5 width=30 text=\"B\"");
            Ui<frmFontStyles>(() => new ChangeTextStyle().ChangeFontStyle(), f =>
            {
                ComboBox styles = Ctl<ComboBox>(f, "cmbFontStyle");
                Assert.Contains("Standard", styles.Items.Cast<string>());
                styles.SelectedItem = "S1";
                Ctl<NumericUpDown>(f, "numTHeight").Value = 5;
                Ctl<NumericUpDown>(f, "numWidthFactor").Value = 0.8m;
                Ctl<TextBox>(f, "txtBigFont").Text = "hztxt.shx";
                Ctl<CheckBox>(f, "chkEditAll").Checked = true;
                Ctl<Button>(f, "btnOK").PerformClick();
            });

            string[] dwg = Saved(doc);
            string style = Of(dwg, "STYLE").Single(l => Val(l, "name") == "S1");
            Assert.Equal(new[] { "5", "0.8", "hztxt.shx" }, new[] { Val(style, "size"), Val(style, "xscale"), Val(style, "bigfont") });
            string text = Obj(dwg, "C1");
            Assert.Equal(new[] { "S1", "5", "0.8" }, new[] { Val(text, "style"), Val(text, "height"), Val(text, "width") });
            string mtext = Obj(dwg, "C2");
            Assert.Equal(new[] { "S1", "5", "30" }, new[] { Val(mtext, "style"), Val(mtext, "height"), Val(mtext, "width") });
        }
    }
}
