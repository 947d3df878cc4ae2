/*
 * Makes sure a named linetype exists in a drawing's linetype table. The first looks in the table,
 * then tries loading the name from "acadiso.lin", and as a last resort adds an empty record under
 * that name. The overload without a transaction wraps the same work in its own committed
 * transaction.
 */
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
namespace PELRADOR.Common.CAD
{
    public class CADLineType
    {
        public static ObjectId AddLineType(Database db, string lineStyleName)
        {
            using (Transaction t1 = db.TransactionManager.StartTransaction())
            {
                AddLineType(db, t1, lineStyleName);
                t1.Commit();
            }

            // The returned id belongs to the linetype table, not to the linetype record that was
            // found or created.
            return db.LinetypeTableId;

        }
        public static void AddLineType(Database db, Transaction tr, string lineStyleName)
        {
            LinetypeTable ft = tr.GetObject(db.LinetypeTableId, OpenMode.ForWrite) as LinetypeTable;

            // An existing linetype is left as it is, so calling this again with the same name
            // changes nothing.
            if (!ft.Has(lineStyleName))
            {
                // Loading goes through the Database, so the table is checked again afterwards to
                // see whether the file supplied the name.
                db.LoadLineTypeFile(lineStyleName, "acadiso.lin");
                // If the file has no such name, a bare record with only its name set is added, so
                // later lookups by name still succeed.
                if (!ft.Has(lineStyleName))
                {
                    LinetypeTableRecord ftr = new LinetypeTableRecord();
                    ftr.Name = lineStyleName;
                    ft.Add(ftr);
                    tr.AddNewlyCreatedDBObject(ftr, true);
                }
            }
        }
    }
}
