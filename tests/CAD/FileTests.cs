using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using PELRADOR.Common.CAD;
using PELRADOR.Common.CAD.UI;
using Xunit;

namespace PELRADOR.Tests.CAD
{
    public class FileTests
    {
        static string SaveDrawing(string path, string text)
        {
            Database db = Cad.NewDoc().Database;
            Cad.Add(db, new DBText { Position = new Point3d(1, 2, 0), TextString = text, Height = 3 });
            db.SaveAs(path, DwgVersion.Current);
            return path;
        }

        static List<string> Texts(Database db)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTable bt; BlockTableRecord btr; RegAppTable rat;
                CADEntAdd.GetBtBtr(db, tr, out bt, out btr, out rat, OpenMode.ForRead);
                return btr.Cast<ObjectId>().Select(id => tr.GetObject(id, OpenMode.ForRead)).OfType<DBText>()
                    .Select(t => t.TextString + "@" + t.Position.X + "," + t.Position.Y).ToList();
            }
        }

        // A drawing saved to a file reads back with its entities; a missing file gives null.
        [Fact]
        public void DrawingSavedAndReadBack()
        {
            string dir = Cad.TempDir();
            string path = SaveDrawing(Path.Combine(dir, "a.dwg"), "hello");

            Database db = CADEntAdd.Getdb(path, FileShare.Read, true);
            Assert.Equal(new[] { "hello@1,2" }, Texts(db));
            Assert.Null(CADEntAdd.Getdb(Path.Combine(dir, "none.dwg"), FileShare.Read, true));
        }

        // dd's image, d:\a.jpg, is read below the current folder here: its definition goes into the image dictionary
        // under the name given, and an image of it into model space.
        [Fact]
        public void ImageInsertedFromTheCommandsPath()
        {
            string dir = Path.Combine(Environment.CurrentDirectory, "d:");
            Directory.CreateDirectory(dir);
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(4, 3))
                bmp.Save(Path.Combine(dir, "a.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
            Database db = Cad.NewDoc().Database;

            CADImage.InsertImage(db, new Point3d(), "d:\\a.jpg", "dddd");
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTable bt; BlockTableRecord btr; RegAppTable rat;
                CADEntAdd.GetBtBtr(db, tr, out bt, out btr, out rat, OpenMode.ForRead);
                RasterImage image = btr.Cast<ObjectId>().Select(id => tr.GetObject(id, OpenMode.ForRead)).OfType<RasterImage>().Single();
                DBDictionary dict = (DBDictionary)tr.GetObject(RasterImageDef.GetImageDictionary(db), OpenMode.ForRead);
                Assert.Equal(dict.GetAt("dddd"), image.ImageDefId);
                Assert.Equal("d:\\a.jpg", ((RasterImageDef)tr.GetObject(image.ImageDefId, OpenMode.ForRead)).SourceFileName);
            }
        }

        // Every drawing found under the folder (sub-folders too) goes through the operation and is saved.
        [Fact]
        public void BatchOverFolder()
        {
            string dir = Cad.TempDir();
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            SaveDrawing(Path.Combine(dir, "a.dwg"), "a");
            SaveDrawing(Path.Combine(dir, "sub", "b.DWG"), "b");
            File.WriteAllText(Path.Combine(dir, "note.txt"), "x");
            List<string> files = new List<string>();
            CADDwgOps.GetFileList(dir, files);
            Assert.Equal(2, files.Count);

            // The finish message box is closed as soon as it shows.
            EventHandler idle = (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (!(f is frmWaiting) && f.Visible) f.Close();
            };
            Application.Idle += idle;
            try
            {
                CADDwgOps.SetDwgsData("", "wait", "done", files, (db, tr, bt, btr) =>
                {
                    DBText t = new DBText { Position = new Point3d(0, 0, 0), TextString = "added", Height = 1 };
                    btr.AppendEntity(t);
                    tr.AddNewlyCreatedDBObject(t, true);
                });
            }
            finally
            {
                Application.Idle -= idle;
            }
            foreach (string file in files)
                Assert.Contains("added@0,0", Texts(CADEntAdd.Getdb(file, FileShare.Read, true)));
        }

        // Entities are written to a new drawing made from a template; where that fails (a template that is not a
        // drawing), the error is shown and false returned. Either way the working database is the source again.
        [Fact]
        public void EntitiesToOtherDrawing()
        {
            string dir = Cad.TempDir();
            string template = SaveDrawing(Path.Combine(dir, "t.dwg"), "t");
            Database db = Cad.NewDoc().Database;
            ObjectId id = Cad.Add(db, new DBText { Position = new Point3d(5, 6, 0), TextString = "x", Height = 1 });
            string path = Path.Combine(dir, "out.dwg");

            Assert.True(CADTrimBound.OpeEntsToOtherDwg(db, new List<ObjectId> { id }, template, path));
            Assert.Same(db, HostApplicationServices.WorkingDatabase);
            Assert.Equal(new[] { "t@1,2", "x@5,6" }, Texts(CADEntAdd.Getdb(path, FileShare.Read, true)).OrderBy(t => t));

            File.WriteAllText(template, "not a drawing");
            EventHandler idle = (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.Visible) f.Close();
            };
            Application.Idle += idle;
            try
            {
                Assert.False(CADTrimBound.OpeEntsToOtherDwg(db, new List<ObjectId> { id }, template, path));
            }
            finally
            {
                Application.Idle -= idle;
            }
            Assert.Same(db, HostApplicationServices.WorkingDatabase);
        }

        // A new file in a folder that does not exist yet: the folder is made from the path and the template copied.
        [Fact]
        public void NewFileMakesItsFolder()
        {
            string dir = Cad.TempDir();
            string template = SaveDrawing(Path.Combine(dir, "t.dwg"), "t");
            string path = Path.Combine(dir, "new", "n.dwg");

            Assert.True(CADFile.NewFile(path, template));
            Assert.Equal(File.ReadAllText(template), File.ReadAllText(path));
        }
    }
}
