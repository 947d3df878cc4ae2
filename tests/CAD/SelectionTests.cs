/*
 * Builds a line from 0,0 to 10,0, a line from 20,0 to 30,0 on layer A and a text at 5,5, then
 * checks what each CADSSet selection returns through the editor.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using PELRADOR.Common.CAD;
using Xunit;

namespace PELRADOR.Tests.CAD
{
    public class SelectionTests
    {
        // Window takes what lies wholly inside, crossing also what touches, the fence what it crosses, and the
        // filter ANDs the layer with the OR group of types.
        [Fact]
        public void SelectsByWindowCrossingFenceAndFilter()
        {
            Document doc = Cad.NewDoc();
            Database db = doc.Database;
            CADLayer.AddLayer(db, "A", Color.FromColorIndex(ColorMethod.ByAci, 1), false);
            ObjectId l1 = Cad.Add(db, new Line(new Point3d(0, 0, 0), new Point3d(10, 0, 0)));
            Line line2 = new Line(new Point3d(20, 0, 0), new Point3d(30, 0, 0));
            line2.Layer = "A";
            ObjectId l2 = Cad.Add(db, line2);
            ObjectId t = Cad.Add(db, new DBText { Position = new Point3d(5, 5, 0), TextString = "T", Height = 1 });
            ObjectId[] ids;

            Assert.True(CADSSet.TryGetSSetByWinDow(doc.Editor, new Point3d(-1, -1, 0), new Point3d(25, 7, 0), out ids));
            Assert.Equal(new HashSet<ObjectId> { l1, t }, new HashSet<ObjectId>(ids));

            Assert.True(CADSSet.TryGetSSetByCWType(doc.Editor, new Point3d(8, -1, 0), new Point3d(25, 1, 0), "line", out ids));
            Assert.Equal(new HashSet<ObjectId> { l1, l2 }, new HashSet<ObjectId>(ids));

            Assert.True(CADSSet.TryGetSSetByFence(doc.Editor, new Point3d(25, -1, 0), new Point3d(25, 10, 0), "LINE", out ids));
            Assert.Equal(new[] { l2 }, ids);

            Assert.True(CADSSet.TryGetSSetByType(doc.Editor, "A", "TEXT", "LINE", out ids));
            Assert.Equal(new[] { l2 }, ids);
            // Layer A holds only a line, so neither TEXT nor MTEXT matches: false, and ids comes
            // back null.
            Assert.False(CADSSet.TryGetSSetByType(doc.Editor, "A", "TEXT", "MTEXT", out ids));
            Assert.Null(ids);
        }
    }
}
