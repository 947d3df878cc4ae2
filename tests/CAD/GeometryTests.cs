using System.Collections.Generic;
using System.Data;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using PELRADOR.Common.CAD;
using Xunit;

namespace PELRADOR.Tests.CAD
{
    public class GeometryTests
    {
        static List<Point3d> Square(double size)
        {
            return new List<Point3d> { new Point3d(0, 0, 0), new Point3d(size, 0, 0), new Point3d(size, size, 0), new Point3d(0, size, 0) };
        }

        [Fact]
        public void PointInPolyline()
        {
            Assert.True(CADDwg.IsPtInPL(new Point3d(5, 3, 0), Square(10)));
            Assert.False(CADDwg.IsPtInPL(new Point3d(15, 3, 0), Square(10)));
            Assert.False(CADDwg.IsPtInPL(new Point3d(5, -3, 0), new Point3d(0, 0, 0), new Point3d(10, 10, 0)));
        }

        // A 2x2 grid of lines with texts: each text lands in the cell holding its centre, rows from the top.
        [Fact]
        public void TableReadFromLinesAndTexts()
        {
            Document doc = Cad.NewDoc();
            Database db = doc.Database;
            for (int i = 0; i <= 20; i += 10)
            {
                Cad.Add(db, new Line(new Point3d(i, 0, 0), new Point3d(i, 20, 0)));
                Cad.Add(db, new Line(new Point3d(0, i, 0), new Point3d(20, i, 0)));
            }
            Cad.Add(db, new DBText { Position = new Point3d(2, 12, 0), TextString = "a", Height = 2 });
            Cad.Add(db, new DBText { Position = new Point3d(12, 2, 0), TextString = "b", Height = 2 });
            Cad.Add(db, new DBText { Position = new Point3d(12, 5, 0), TextString = "c", Height = 2 });
            Cad.Input("-1,-1", "21,21");

            DataTable dt = CADTable.GetDtByCADTable();

            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal(2, dt.Columns.Count);
            Assert.Equal("a", dt.Rows[0][0]);
            Assert.Equal("c\r\nb", dt.Rows[1][1]);
            Assert.Equal(System.DBNull.Value, dt.Rows[0][1]);
        }

        // A line crossing the boundary is cut at it and the inner piece is added to the drawing; a line inside is
        // taken whole; an entity without extents is passed over.
        [Fact]
        public void TrimByBoundary()
        {
            Database db = Cad.NewDoc().Database;
            ObjectId inside = Cad.Add(db, new Line(new Point3d(2, 2, 0), new Point3d(3, 3, 0)));
            ObjectId crossing = Cad.Add(db, new Line(new Point3d(-10, 5, 0), new Point3d(5, 5, 0)));
            // A reference to an empty block has no extents: it is passed over.
            ObjectId defId;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);
                BlockTableRecord def = new BlockTableRecord { Name = "E" };
                defId = bt.Add(def);
                tr.AddNewlyCreatedDBObject(def, true);
                tr.Commit();
            }
            ObjectId empty = Cad.Add(db, new BlockReference(new Point3d(5, 5, 0), defId));

            List<ObjectId> ids = CADTrimBound.ToTrimBound(db, Square(10));

            Assert.Contains(inside, ids);
            Assert.DoesNotContain(crossing, ids);
            Assert.DoesNotContain(empty, ids);
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Assert.All(ids, id => Assert.False(id.IsNull));
                Line piece = ids.Select(id => tr.GetObject(id, OpenMode.ForRead)).OfType<Line>()
                    .Single(l => l.EndPoint.Equals(new Point3d(5, 5, 0)));
                Assert.Equal(new Point3d(0, 5, 0), piece.StartPoint);
            }
        }

        // Orthogonal drawing puts a corner between points that differ in X and Y (S: vertical first); the meter
        // driver's R mode keeps drawing with such corners.
        [Fact]
        public void OrthogonalPolyline()
        {
            Document doc = Cad.NewDoc();
            CADPolyline cadPl = new CADPolyline(doc);
            Cad.Input("0,0", "10,5", "10,8", "");
            Polyline pl = cadPl.AddPolyline(0, 3, true);
            Assert.Equal(new[] { new Point2d(0, 0), new Point2d(0, 5), new Point2d(10, 5), new Point2d(10, 8) }, Vertices(pl));

            Cad.Input("0,0", "R", "10,5", "");
            pl = cadPl.AddPolylineForMeterDriver(true);
            Assert.Equal(new[] { new Point2d(0, 0), new Point2d(0, 5), new Point2d(10, 5) }, Vertices(pl));
        }

        static Point2d[] Vertices(Polyline pl)
        {
            return Enumerable.Range(0, pl.NumberOfVertices).Select(pl.GetPoint2dAt).ToArray();
        }
    }
}
