using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using PELRADOR.Tools.CAD;
using PELRADOR.Tools.CAD.UI;
using Xunit;
using static PELRADOR.Tests.ToolsCAD.Tools;

namespace PELRADOR.Tests.ToolsCAD
{
    // Stretching blocks (STE), writing a block file (VCB), colours (EC) and selection sets (SSET).
    public class EditTests
    {
        // The ends of the block's lines inside the window move by the drag; the block itself stays.
        [Fact]
        public void StrBlockStretchesInsideWindow()
        {
            Document doc = Open(
                "BLOCK name=BOX base=0,0,0",
                "  LINE handle=D1 start=0,0,0 end=20,0,0",
                "  LINE handle=D2 start=0,10,0 end=20,10,0",
                "ENDBLOCK",
                "INSERT handle=D0 name=BOX pos=100,100,0");
            Input("115,95", "130,115", "120,100", "125,100");
            new StrBlock().ToStretch();

            string[] dwg = Saved(doc);
            Assert.Equal(new[] { "0,0,0", "25,0,0" }, new[] { Val(Obj(dwg, "D1"), "start"), Val(Obj(dwg, "D1"), "end") });
            Assert.Equal(new[] { "0,10,0", "25,10,0" }, new[] { Val(Obj(dwg, "D2"), "start"), Val(Obj(dwg, "D2"), "end") });
            Assert.Equal("100,100,0", Val(Obj(dwg, "D0"), "pos"));
        }

        // A block scaled 2, its insertion point in the window: the ends inside follow the drag, the rest stays put in
        // the world. The drag of -10,0 is -5,0 in the definition, so the base and the left ends go there.
        [Fact]
        public void StrBlockStretchesScaledBlock()
        {
            Document doc = Open(
                "BLOCK name=BOX base=0,0,0",
                "  LINE handle=D1 start=0,0,0 end=20,0,0",
                "  LINE handle=D2 start=0,10,0 end=20,10,0",
                "ENDBLOCK",
                "INSERT handle=D0 name=BOX pos=100,100,0 scale=2");
            Input("95,95", "105,125", "100,100", "90,100");
            new StrBlock().ToStretch();

            string[] dwg = Saved(doc);
            Assert.Equal("-5,0,0", Val(Of(dwg, "BLOCK").Single(), "base"));
            Assert.Equal("90,100,0", Val(Obj(dwg, "D0"), "pos"));
            Assert.Equal(new[] { "-5,0,0", "20,0,0" }, new[] { Val(Obj(dwg, "D1"), "start"), Val(Obj(dwg, "D1"), "end") });
            Assert.Equal(new[] { "-5,10,0", "20,10,0" }, new[] { Val(Obj(dwg, "D2"), "start"), Val(Obj(dwg, "D2"), "end") });
        }

        // The selection goes to the chosen file with the picked point as its origin.
        [Fact]
        public void CreateBlockWritesSelection()
        {
            Document doc = Open(
                "LINE handle=E1 start=10,10,0 end=20,10,0",
                "CIRCLE handle=E2 center=15,15,0 radius=2");
            string file = Path.Combine(TempDir(), "blk.dwg");
            Input("ALL", "10,10");
            Ui<Form>(() => new CreateBlock().ToCreateBlock(), f => { }, file);

            string[] blk = File.ReadAllLines(file);
            Assert.Equal(new[] { "0,0,0", "10,0,0" }, new[] { Val(Of(blk, "LINE").Single(), "start"), Val(Of(blk, "LINE").Single(), "end") });
            Assert.Equal("5,5,0", Val(Of(blk, "CIRCLE").Single(), "center"));
            Assert.Equal("10,10,0", Val(Obj(Saved(doc), "E1"), "start"));
        }

        [Fact]
        public void ChangeEntColorSetsChosenIndex()
        {
            Document doc = Open(
                "LINE handle=E1 start=0,0,0 end=10,0,0 color=1",
                "CIRCLE handle=E2 center=50,0,0 radius=2",
                "LINE handle=E3 start=100,0,0 end=110,0,0 color=1");
            Input("E1 E2");
            Ui<Autodesk.AutoCAD.Windows.ColorDialog>(() => new ChangeEntColor().ToChangeEntColor(), f =>
            {
                f.Controls.OfType<NumericUpDown>().Single().Value = 4;
                ((Button)f.AcceptButton).PerformClick();
            });

            string[] dwg = Saved(doc);
            Assert.Equal(new[] { "4", "4", "1" }, new[] { "E1", "E2", "E3" }.Select(h => Val(Obj(dwg, h), "color")));
        }

        // The ticked rows of the window filter a crossing window; the result becomes the pickfirst set. The
        // application names picked from a sample are a list: either one matches.
        [Fact]
        public void SSetSelectByWindowCriteria()
        {
            Document doc = Open(
                "CIRCLE handle=C1 center=0,0,0 radius=2 color=1",
                "CIRCLE handle=C2 center=10,0,0 radius=2 color=3",
                "LINE handle=C3 start=0,10,0 end=10,10,0 color=1",
                "LINE handle=C4 start=0,20,0 end=10,20,0",
                "  XDATA app=A 1000=\"a\"",
                "  XDATA app=B 1000=\"b\"",
                "LINE handle=C5 start=0,30,0 end=10,30,0",
                "  XDATA app=B 1000=\"b\"",
                "LINE handle=C6 start=0,40,0 end=10,40,0",
                "  XDATA app=C 1000=\"c\"");
            Input("-50,-50", "50,50");
            Ui<frmSSet>(() => new SSetSelect().ToSSetSelect(), f =>
            {
                Ctl<ComboBox>(f, "comEntType").SelectedItem = "圆";
                Ctl<TextBox>(f, "txtColor").Text = "1";
                Ctl<CheckBox>(f, "chkColor").Checked = true;
                Ctl<Button>(f, "btnOK").PerformClick();
            });
            Assert.Equal(new[] { "C1" }, Picked(doc));

            Input("C4", "-50,-50", "50,50");
            Ui<frmSSet>(() => new SSetSelect().ToSSetSelect(), f =>
            {
                Ctl<Button>(f, "btnAppName").PerformClick();
                Assert.Equal("A,B", Ctl<TextBox>(f, "txtAppName").Text);
                Ctl<Button>(f, "btnOK").PerformClick();
            });
            Assert.Equal(new[] { "C4", "C5" }, Picked(doc));
        }

        static string[] Picked(Document doc)
        {
            return doc.Editor.SelectImplied().Value.GetObjectIds().Select(id => id.Handle.ToString()).OrderBy(h => h).ToArray();
        }
    }
}
