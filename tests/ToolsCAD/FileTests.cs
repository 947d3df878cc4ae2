/*
 * SplitDwgLog draws a frame from two picked corners, and SplitDwg then writes what lies inside
 * each frame to its own drawing in a chosen folder, moved to that frame's lower-left corner.
 * JoinDwg places drawings into an empty document from a picked point, either a folder tree walked
 * row by row or a list of chosen files set side by side.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using PELRADOR.Tools.CAD;
using Xunit;
using static PELRADOR.Tests.ToolsCAD.Tools;

namespace PELRADOR.Tests.ToolsCAD
{
    // Split frames (SPLT), splitting into drawings (SplitDwg.ToSplitDwg) and joining drawings (JoinDwg).
    public class FileTests
    {
        // Each SPLIT frame becomes its own drawing, moved so the frame's lower-left corner is the origin.
        [Fact]
        public void SplitFramesToDrawings()
        {
            Document doc = Open(
                "LINE start=10,10,0 end=90,40,0",
                "CIRCLE center=250,25,0 radius=10");
            Input("0,0", "100,50");
            new SplitDwgLog().ToSplitDwgLog();
            // The corners are given right-top first; the frame is still drawn.
            Input("300,50", "200,0");
            new SplitDwgLog().ToSplitDwgLog();
            string[] frames = Of(Saved(doc), "LWPOLYLINE");
            Assert.Equal(2, frames.Length);
            Assert.All(frames, l => Assert.Equal(new[] { "1", "2" }, new[] { Val(l, "closed"), Val(l, "color") }));
            // The saved vertex order runs the other way, so it is reversed before comparing.
            Assert.Equal("0,0,0;0,50,0;100,50,0;100,0,0", string.Join(";", Val(frames[0], "vertices").Split(';').Reverse()));

            string dir = TempDir();
            Ui<Form>(() => new SplitDwg().ToSplitDwg(), f => { }, dir);

            string[][] parts = Directory.GetFiles(dir, "*.dwg").Select(File.ReadAllLines).ToArray();
            Assert.Equal(2, parts.Length);
            // The parts are told apart by their contents, because their file names are not
            // checked.
            string[] first = parts.Single(p => Of(p, "LINE").Length == 1), second = parts.Single(p => Of(p, "CIRCLE").Length == 1);
            Assert.Equal(new[] { "10,10,0", "90,40,0" }, new[] { Val(Of(first, "LINE")[0], "start"), Val(Of(first, "LINE")[0], "end") });
            Assert.Empty(Of(first, "CIRCLE"));
            // The circle at 250,25 moves by its frame's corner 200,0 to 50,25.
            Assert.Equal("50,25,0", Val(Of(second, "CIRCLE")[0], "center"));
            Assert.Empty(Of(second, "LINE"));
        }

        // D joins every drawing under a folder, one row per folder; F joins the chosen files side by side.
        [Fact]
        public void JoinDwgFromFolderAndFiles()
        {
            string dir = TempDir();
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            Write(Path.Combine(dir, "a.dwg"), "CIRCLE center=10,10,0 radius=10");
            Write(Path.Combine(dir, "sub", "b.dwg"), "LINE start=5,5,0 end=35,5,0");
            // A file that is not a .dwg adds nothing to the joined drawing.
            Write(Path.Combine(dir, "note.txt"), "x");
            // A row below rises no higher than the row above it, however tall its drawings.
            Directory.CreateDirectory(Path.Combine(dir, "sub", "deeper"));
            Write(Path.Combine(dir, "sub", "deeper", "c.dwg"), "LWPOLYLINE closed=0 vertices=0,0;0,100");

            Document doc = Open();
            Input("D", "0,0");
            Ui<Form>(() => new JoinDwg().ToJoinDwg(), f => { }, dir);
            string[] dwg = Saved(doc);
            Assert.Equal("10,10,0", Val(Of(dwg, "CIRCLE").Single(), "center"));
            // The line from the sub folder keeps its length 30 and is set on a lower row, its left
            // end at x 0 and y -50.
            Assert.Equal(new[] { "0,-50,0", "30,-50,0" }, new[] { Val(Of(dwg, "LINE").Single(), "start"), Val(Of(dwg, "LINE").Single(), "end") });
            // The polyline 100 tall from the deeper folder has its top at -80, below the row above
            // it, and reaches down to -180.
            Assert.Equal("0,-180,0;0,-80,0", Val(Of(dwg, "LWPOLYLINE").Single(), "vertices"));

            string dir2 = TempDir();
            doc = Open();
            Input("F", "100,100");
            Ui<Form>(() => new JoinDwg().ToJoinDwg(), f => { },
                Write(Path.Combine(dir2, "x.dwg"), "LINE start=5,5,0 end=35,5,0"), Write(Path.Combine(dir2, "y.dwg"), "CIRCLE center=10,10,0 radius=10"));
            dwg = Saved(doc);
            // The first file's line starts at the picked point 100,100.
            Assert.Equal("100,100,0", Val(Of(dwg, "LINE").Single(), "start"));
            // The circle, radius 10, lies to the right with centre 170,110, so its bottom sits at
            // the picked y of 100.
            Assert.Equal("170,110,0", Val(Of(dwg, "CIRCLE").Single(), "center"));
        }
    }
}
