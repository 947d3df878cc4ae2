/*
 * Shared test helpers: open a new document, feed typed lines to CommandLine.Input, commit one
 * entity into the block table record that CADEntAdd.GetBtBtr opens for writing, and make a fresh
 * temporary folder.
 */
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using PELRADOR.Common.CAD;

namespace PELRADOR.Tests.CAD
{
    // A new stand-in drawing as the active document, and the command-line lines its prompts read.
    internal static class Cad
    {
        public static Document NewDoc()
        {
            return Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.Add("acadiso.dwt");
        }

        public static void Input(params string[] lines)
        {
            // Every line ends with a newline, the last one too, and an empty argument becomes an
            // empty line: ("0,0", "") gives "0,0\n\n".
            CommandLine.Input = new StringReader(string.Join("\n", lines) + "\n");
        }

        public static ObjectId Add(Database db, Entity ent)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTable bt; BlockTableRecord btr; RegAppTable rat;
                CADEntAdd.GetBtBtr(db, tr, out bt, out btr, out rat, OpenMode.ForWrite);
                ObjectId id = btr.AppendEntity(ent);
                tr.AddNewlyCreatedDBObject(ent, true);
                // Without the commit, disposing the transaction rolls the new entity back.
                tr.Commit();
                return id;
            }
        }

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "cadtest_" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
