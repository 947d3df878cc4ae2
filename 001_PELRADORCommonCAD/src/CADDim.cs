/*
 * Adds a dimension style named HAPPY-25, with fixed sizes and settings, to the working database.
 * If a style of that name already exists, it prints a message and leaves the table unchanged.
 */
using Autodesk.AutoCAD.DatabaseServices;

namespace PELRADOR.Common.CAD
{
    public class CADDim
    {
        /// <summary>
        /// 创建Happy-25标注的标注样式
        /// </summary>
        /// <returns></returns>
        public static void DimHAPPY25()
        {
            Database db = HostApplicationServices.WorkingDatabase;
            // Needs an active document, since MdiActiveDocument supplies the editor; the editor is
            // used only for the already-exists message.
            Autodesk.AutoCAD.EditorInput.Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;

            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                DimStyleTable dst = (DimStyleTable)trans.GetObject(db.DimStyleTableId, OpenMode.ForWrite);
                // Returning here disposes the transaction without Commit, which loses nothing
                // because no change has been made yet.
                if (dst.Has("HAPPY-25"))
                {
                    ed.WriteMessage("HAPPY-25已经建立");
                    return;
                }
                DimStyleTableRecord dsrec = new DimStyleTableRecord();
                dsrec.Dimaltd = 3;
                dsrec.Dimaltf = 0.03937008;
                dsrec.Dimalttd = 3;
                dsrec.Dimasz = 2.5;
                dsrec.Dimcen = 2.5;
                dsrec.Dimdec = 2;
                dsrec.Dimdli = 3.75;
                dsrec.Dimdsep = ',';
                dsrec.Dimexe = 1.25;
                dsrec.Dimexo = 0.625;
                dsrec.Dimgap = 0.625;
                dsrec.Dimtad = 1;
                dsrec.Dimtdec = 2;
                dsrec.Dimtih = false;
                dsrec.Dimtofl = true;
                dsrec.Dimtoh = false;
                dsrec.Dimtolj = 0;
                dsrec.Dimtxt = 2.5;
                dsrec.Dimtzin = 8;
                dsrec.Dimzin = 8;
                dsrec.Name = "HAPPY-25";
                // Add works only because the table was opened ForWrite above.
                // AddNewlyCreatedDBObject must follow so the transaction takes ownership of the
                // new record, and without the Commit below the style would be discarded.
                dst.Add(dsrec);
                trans.AddNewlyCreatedDBObject(dsrec, true);

                trans.Commit();

            }
        }



    }
}
