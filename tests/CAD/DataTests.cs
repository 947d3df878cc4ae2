/*
 * Tests for the XData, Xrecord and attribute helpers, each run on a fresh drawing from Cad.NewDoc.
 * Each test adds an entity, writes data to it through one helper, then reads it back through the
 * same helper family and checks what is left in the database. The XData and Xrecord helpers take
 * the database and an id and work in their own transactions. The attribute helpers and
 * RemoveAllAppName instead work inside a transaction the test holds open.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using PELRADOR.Common.CAD;
using Xunit;

namespace PELRADOR.Tests.CAD
{
    public class DataTests
    {
        // XData under two application names: set, read back, found by the app-name filter, then all removed.
        [Fact]
        public void XDataSetReadAndRemove()
        {
            Document doc = Cad.NewDoc();
            Database db = doc.Database;
            ObjectId id = Cad.Add(db, new Line(new Point3d(0, 0, 0), new Point3d(1, 0, 0)));
            CADXData.SetXData(db, id, "APP1", "v1");
            // A second application name shows that one removal call clears every name, not just
            // one.
            CADXData.SetXData(db, id, "APP2", "v2");

            string value;
            Assert.True(CADXData.TryGetXData(db, id, "APP1", out value));
            Assert.Equal("v1", value);
            ObjectId[] ids;
            // The selection filter runs through the document's Editor, so a bare database is not
            // enough here.
            Assert.True(CADSSet.TryGetSSetByAppName(doc.Editor, "APP2", out ids));
            Assert.Equal(new[] { id }, ids);

            // RemoveAllAppName needs the object already open for write; the commit makes the
            // removal visible to the later reads in new transactions.
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                DBObject obj = tr.GetObject(id, OpenMode.ForWrite);
                Assert.True(CADXData.RemoveAllAppName(obj));
                tr.Commit();
            }
            Assert.False(CADXData.TryGetXData(db, id, "APP1", out value));
            Assert.False(CADXData.TryGetXData(db, id, "APP2", out value));
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Only the application names are taken as names: the values do not become applications.
                Assert.Empty(CADXData.GetDicXDataForString(tr.GetObject(id, OpenMode.ForRead)));
                // The registered-application table must not have gained the stored values as
                // names.
                RegAppTable rat = (RegAppTable)tr.GetObject(db.RegAppTableId, OpenMode.ForRead);
                Assert.False(rat.Has("v1") || rat.Has("v2"));
            }
        }

        // Xrecords in the extension dictionary, one value per list item, read back by key and removed.
        [Fact]
        public void XrecordWriteAndRead()
        {
            Database db = Cad.NewDoc().Database;
            ObjectId id = Cad.Add(db, new Line(new Point3d(0, 0, 0), new Point3d(1, 0, 0)));
            // "L" has no values, yet the write is still expected to succeed.
            var dict = new Dictionary<string, List<string>> { { "K", new List<string> { "a", "b" } }, { "L", new List<string>() } };
            Assert.True(CADExRecord.WriteXrecord(db, id, dict));

            List<string> values;
            Assert.True(CADExRecord.TryGetXrecord(db, id, "K", out values));
            Assert.Equal(new[] { "a", "b" }, values);
            // For a missing key, the out list is set to an empty list rather than left null, which
            // Assert.Empty below relies on.
            Assert.False(CADExRecord.TryGetXrecord(db, id, "M", out values));
            Assert.Empty(values);

            // Removing a key takes its Xrecord away.
            CADExRecord.RemoveAppName(db, id, "K");
            Assert.False(CADExRecord.TryGetXrecord(db, id, "K", out values));
        }

        // Attributes added to a block reference are read by tag and by prompt, and hidden by tag.
        [Fact]
        public void AttributesReadAndHidden()
        {
            Database db = Cad.NewDoc().Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTable bt; BlockTableRecord ms; RegAppTable rat;
                CADEntAdd.GetBtBtr(db, tr, out bt, out ms, out rat, OpenMode.ForWrite);
                BlockTableRecord def = new BlockTableRecord { Name = "B" };
                // The block table must be open for write before the new definition can be added to
                // it.
                bt.UpgradeOpen();
                bt.Add(def);
                tr.AddNewlyCreatedDBObject(def, true);
                // The reference sits at X=100, so an attribute defined at (0,5,0) ends up at
                // (100,5,0), as checked below.
                BlockReference br = new BlockReference(new Point3d(100, 0, 0), def.ObjectId);
                ms.AppendEntity(br);
                tr.AddNewlyCreatedDBObject(br, true);
                CADAtt.AddAtt(db, tr, def, br, new Point3d(0, 0, 0), "v1", "TAG1", "P1", 2.5, 1, 0, TextHorizontalMode.TextLeft, false);
                // The last argument marks TAG2 invisible, while TAG1 stays visible.
                CADAtt.AddAtt(db, tr, def, br, new Point3d(0, 5, 0), "v2", "TAG2", "P2", 2.5, 1, 0, TextHorizontalMode.TextLeft, true);

                Assert.Equal(new Dictionary<string, string> { { "TAG1", "v1" }, { "TAG2", "v2" } }, CADAtt.GetAttValue(tr, br));
                Assert.Equal(new Dictionary<string, string> { { "P1", "v1" }, { "P2", "v2" } }, CADAtt.GetAttPromptDic(tr, br));
                Dictionary<string, AttributeReference> atts = CADAtt.GetAttDic(tr, br);
                Assert.Equal(new Point3d(100, 5, 0), atts["TAG2"].Position);
                Assert.False(atts["TAG1"].Invisible);
                Assert.True(atts["TAG2"].Invisible);

                // The dictionary still holds the same attribute references, so hiding TAG1 shows
                // up in atts without reading it again.
                CADAtt.SetAttHideShow(db, tr, br, new List<string> { "TAG1" }, true);
                Assert.True(atts["TAG1"].Invisible);
                tr.Commit();
            }
        }
    }
}
