using System.Data;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using PELRADOR.Common.DAL;
using PELRADOR.Tools.CAD;
using PELRADOR.Tools.CAD.UI;
using Xunit;
using static PELRADOR.Tests.ToolsCAD.Tools;

namespace PELRADOR.Tests.ToolsCAD
{
    // Block attributes: move (VA), convert to text (TRT), hide and show (AS).
    public class AttTests
    {
        static readonly string[] Tag =
        {
            "BLOCK name=TAG base=0,0,0",
            "  LINE start=0,0,0 end=10,0,0",
            "  ATTDEF tag=NO prompt=\"No\" pos=0,2,0 height=2 text=\"\"",
            "  ATTDEF tag=NAME prompt=\"Name\" pos=0,5,0 height=2 text=\"\"",
            "ENDBLOCK",
            "INSERT handle=A0 name=TAG pos=100,100,0",
            "  ATTRIB handle=A1 tag=NO pos=100,102,0 height=2 text=\"7\" color=1",
            "  ATTRIB handle=A2 tag=NAME pos=100,105,0 height=2 text=\"P\"",
        };

        static string AttDef(string[] dwg, string tag)
        {
            return Of(dwg, "ATTDEF").Single(l => Val(l, "tag") == tag);
        }

        // B picks the block at a point inside one attribute; that attribute and its definition move by the drag.
        [Fact]
        public void MoveAttByBlockPick()
        {
            Document doc = Open(Tag);
            Input("B", "101,103", "101,103", "111,113");
            new MoveAtt().ToMoveAtt();

            string[] dwg = Saved(doc);
            Assert.Equal("110,112,0", Val(Obj(dwg, "A1"), "pos"));
            Assert.Equal("10,12,0", Val(AttDef(dwg, "NO"), "pos"));
            Assert.Equal("100,105,0", Val(Obj(dwg, "A2"), "pos"));
            Assert.Equal("0,5,0", Val(AttDef(dwg, "NAME"), "pos"));
        }

        // R after the move turns the moved attribute by the typed 90 degrees about the target point, and its
        // definition the same way about that point in the block: 110,112 about 111,113 goes to 112,112.
        [Fact]
        public void MoveAttRotatesByTypedAngle()
        {
            Document doc = Open(Tag);
            Input("B", "101,103", "101,103", "R", "111,113", "90");
            new MoveAtt().ToMoveAtt();

            string[] dwg = Saved(doc);
            Assert.Equal(new[] { "112,112,0", "90" }, new[] { Val(Obj(dwg, "A1"), "pos"), Val(Obj(dwg, "A1"), "rot") });
            Assert.Equal(new[] { "12,12,0", "90" }, new[] { Val(AttDef(dwg, "NO"), "pos"), Val(AttDef(dwg, "NO"), "rot") });
        }

        // A window over the block turns its visible attributes into text of their own colour and style and paints
        // the attributes and the block in the configured AttTransTextColor.
        [Fact]
        public void AttTranTextUsesConfiguredColour()
        {
            short old = ConfigInfo.AttTransTextColor;
            ConfigInfo.AttTransTextColor = 5;
            try
            {
                Document doc = Open(Tag.Select(l => l.Replace("color=1", "color=1 style=HZ")).ToArray());
                Input("90,90", "120,120");
                new AttTranText().ToAttTranText();

                string[] dwg = Saved(doc);
                string text = Of(dwg, "TEXT").Single(l => Val(l, "text") == "7");
                Assert.Equal("1", Val(text, "color"));
                Assert.Equal("HZ", Val(text, "style"));
                Assert.Equal("100,102,0", Val(text, "pos"));
                Assert.Equal("1", Val(Obj(dwg, "A1"), "invisible"));
                Assert.Equal("5", Val(Obj(dwg, "A1"), "color"));
                Assert.Equal("5", Val(Obj(dwg, "A0"), "color"));
            }
            finally
            {
                ConfigInfo.AttTransTextColor = old;
            }
        }

        // An attribute aligned between two points (h=align) gives a text aligned between the same two points.
        [Fact]
        public void AttTranTextKeepsAlignmentPoint()
        {
            Document doc = Open(Tag.Select(l => l.Replace("pos=100,102,0", "pos=100,102,0 align=110,102,0 h=align")).ToArray());
            Input("90,90", "120,120");
            new AttTranText().ToAttTranText();

            string text = Of(Saved(doc), "TEXT").Single(l => Val(l, "text") == "7");
            Assert.Equal(new[] { "align", "100,102,0", "110,102,0" }, new[] { Val(text, "h"), Val(text, "pos"), Val(text, "align") });
        }

        // The window lists each attribute with its visibility; the ticks set on OK become the attributes' visibility.
        [Fact]
        public void HideShowAttFollowsTheGrid()
        {
            Document doc = Open(Tag.Select(l => l.Replace("text=\"P\"", "text=\"P\" invisible=1")).ToArray());
            Input("ALL");
            DataTable shown = null;
            Ui<frmAttHideShow>(() => new HideShowAtt().ToHideShowAtt(), f =>
            {
                DataGridView dgv = Ctl<DataGridView>(f, "dgvAtt");
                shown = ((DataTable)dgv.DataSource).Copy();
                foreach (DataGridViewRow row in dgv.Rows)
                    row.Cells["IsHide"].Value = (string)row.Cells["Tag"].Value == "NO";
                Ctl<Button>(f, "btnOK").PerformClick();
            });

            Assert.Equal(new object[] { "NO", "No", "7", false, "NAME", "Name", "P", true },
                shown.Rows.Cast<DataRow>().OrderByDescending(r => r["Tag"]).SelectMany(r => r.ItemArray.Take(4)).ToArray());
            string[] dwg = Saved(doc);
            Assert.Equal("1", Val(Obj(dwg, "A1"), "invisible"));
            Assert.Equal("0", Val(Obj(dwg, "A2"), "invisible"));
        }
    }
}
