/*
 * Marks a region for splitting. The user picks two corners, and a closed rectangular polyline over
 * them is added to the drawing with empty XData under the SPLIT app name, which is how SplitDwg
 * finds its SPLIT boundaries.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System.Windows.Forms;

using PELRADOR.Common.CAD;

using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using AcWin = Autodesk.AutoCAD.Windows;

using PELRADOR.Common.DAL;

namespace PELRADOR.Tools.CAD
{
    public class SplitDwgLog
    {
        public SplitDwgLog()
        {
        }
        #region splitLog
        public void ToSplitDwgLog()
        {
            Document doc = AcApp.DocumentManager.MdiActiveDocument;
            Point3d ptOrg = new Point3d(); Point3d ptSnd = new Point3d();
            // Nothing is created unless both points are picked.
            if (CADInteract.SelectPt(doc.Editor, "\n请选择一点", out ptOrg))
            {
                if (CADInteract.SelectCorner(doc.Editor, ptOrg, "\n请选择另一点", out ptSnd))
                {
                    Polyline pl = new Polyline();
                    // Each vertex is inserted at index 0, so the stored order is the reverse of
                    // the listing and still traces the same rectangle; Closed supplies the fourth
                    // side.
                    pl.AddVertexAt(0, new Point2d(ptOrg.X, ptOrg.Y), 0, 0, 0);
                    pl.AddVertexAt(0, new Point2d(ptOrg.X, ptSnd.Y), 0, 0, 0);
                    pl.AddVertexAt(0, new Point2d(ptSnd.X, ptSnd.Y), 0, 0, 0);
                    pl.AddVertexAt(0, new Point2d(ptSnd.X, ptOrg.Y), 0, 0, 0);
                    pl.Closed = true;
                    pl.ColorIndex = 2;
                    using (Transaction tr = doc.TransactionManager.StartTransaction())
                    {
                        #region
                        BlockTable bt; BlockTableRecord btr; RegAppTable regTable;
                        CADEntAdd.GetBtBtr(doc.Database, tr, out bt, out btr, out regTable, OpenMode.ForWrite);
                        btr.AppendEntity(pl);

                        tr.AddNewlyCreatedDBObject(pl, true);
                        // The tag is set after the polyline is in the database and inside the same
                        // transaction, so the commit stores the shape and its tag together.
                        CADXData.SetXDataEasy(doc.Database, tr, regTable, pl, "SPLIT", string.Empty);
                        tr.Commit();
                        #endregion
                    }
                }
            }
        }
        #endregion

    }
}
