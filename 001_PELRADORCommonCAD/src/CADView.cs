/*
 * Moves the AutoCAD view to one of four targets: the drawing extents, a window given by two
 * corners, a saved center and size, or a set of entities plus a margin. Most paths set center,
 * height and width on a ViewTableRecord and pass it to Editor.SetCurrentView. The slow entity path
 * instead queues a ZOOM Window command string. It then stores the entities in a static list and
 * queues the SetSelEnt command, which reads that list, makes the entities the pickfirst selection
 * and empties the list, so these steps must run in that order.
 */
using System.Collections.Generic;
using System.Globalization;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using PELRADOR.Common.CAD;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.ApplicationServices;

namespace PELRADOR.Common.CAD
{
    public class CADView
    {
        /// <summary>
        /// 显示全部
        /// </summary>
        /// <param name="doc"></param>
        public static void ZoomExt(Autodesk.AutoCAD.ApplicationServices.Document doc)
        {
            Database db = doc.Database;
            Editor ed = doc.Editor;
            //设置视图
            using (ViewTableRecord view = new ViewTableRecord())
            {
                Point3d p3Max = db.Extmax;
                Point3d p3Min = db.Extmin;
                Point2d p2Max = new Point2d(p3Max.X, p3Max.Y);
                Point2d p2Min = new Point2d(p3Min.X, p3Min.Y);
                // The center is the midpoint of the extents box, and the view height and width are
                // the box's Y and X spans.
                view.CenterPoint = p2Min + (p2Max - p2Min) / 2.0;
                view.Height = p2Max.Y - p2Min.Y;
                view.Width = p2Max.X - p2Min.X;
                ed.SetCurrentView(view);
                db.UpdateExt(true);
            }
        }
        public static void ZoomView(Document doc, ViewTableRecord currentView, Point3d ptLU, Point3d ptRD)
        {
            // The corners are sorted per axis, so they may come in any order. For example, ptLU
            // (10,20) and ptRD (30,5) give X 10..30 and Y 5..20, which means center (20,12.5),
            // width 20 and height 15.
            double X1 = (ptLU.X > ptRD.X ? ptRD.X : ptLU.X);
            double X2 = (ptLU.X > ptRD.X ? ptLU.X : ptRD.X);
            double Y1 = (ptLU.Y > ptRD.Y ? ptRD.Y : ptLU.Y);
            double Y2 = (ptLU.Y > ptRD.Y ? ptLU.Y : ptRD.Y);
            Point2d p2Max = new Point2d(X2, Y2);
            Point2d p2Min = new Point2d(X1, Y1);
            currentView.CenterPoint = p2Min + (p2Max - p2Min) / 2.0;
            currentView.Height = p2Max.Y - p2Min.Y;
            currentView.Width = p2Max.X - p2Min.X;
            doc.Editor.SetCurrentView(currentView);
        }
        public static void ReZoomView(Document doc, ViewTableRecord currentView, double curH, double curW, Point2d ptCenterPt)
        {
            // The given center and size are applied as they are, then UpdateScreen shows the
            // change at once.
            currentView.CenterPoint = ptCenterPt;
            currentView.Height = curH;
            currentView.Width = curW;

            doc.Editor.SetCurrentView(currentView);
            doc.Editor.UpdateScreen();
        }
        public static void ZoomEnt(bool isQuickly, Entity ent, int dist)
        {
            // One entity is wrapped in a list, and the int margin widens to double for the list
            // overload.
            List<Entity> lstNewEnt = new List<Entity>();
            lstNewEnt.Add(ent);

            ZoomEnt(isQuickly, lstNewEnt, dist);
        }
        /// <summary>
        /// Entities waiting for the SetSelEnt command: the slow path of ZoomEnt writes this list,
        /// and SelectEnt reads it and then replaces it.
        /// </summary>
        static List<Entity> lstEntCopy = new List<Entity>();
        public static void ZoomEnt(bool isQuickly, List<Entity> lstEnt, double dist)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            // Despite the names, curX collects the least X, otherX the least Y, curY the greatest
            // Y and otherY the greatest X. Seeding them at the double extremes lets the first
            // entity's box replace them.
            double curX = double.MaxValue;
            double otherX = double.MaxValue;

            double curY = double.MinValue;
            double otherY = double.MinValue;
            using (Transaction trans = doc.TransactionManager.StartTransaction())
            {
                foreach (Entity ent in lstEnt)
                {
                    double[] ptMin, ptMax;
                    CADEntEdit.GetMinMaxPt(ent, out ptMin, out ptMax);
                    if (curX > ptMin[0]) curX = ptMin[0];
                    if (otherX > ptMin[1]) otherX = ptMin[1];

                    if (curY < ptMax[1]) curY = ptMax[1];
                    if (otherY < ptMax[0]) otherY = ptMax[0];
                }
            }
            ViewTableRecord currentView = new ViewTableRecord();

            // The box grows by dist on every side. For example, (0,0)-(10,4) with dist 2 becomes
            // (-2,-2)-(12,6): center (5,2), width 14, height 8.
            Point2d ptMax2d = new Point2d(otherY + dist, curY + dist);
            Point2d ptMin2d = new Point2d(curX - dist, otherX - dist);
            if (!isQuickly)
            {
                // The list must be stored before the command is queued, because SetSelEnt reads
                // lstEntCopy when it runs.
                ZoomByEnt(ed, ptMax2d, ptMin2d);
                lstEntCopy = lstEnt;
                // Character 3 is Ctrl+C, which cancels any command in progress. This string is
                // queued behind the ZOOM string sent just above.
                char ch = (char)3;
                var strCmd = ch + "SetSelEnt\n";
                ed.Document.SendStringToExecute(strCmd, true, false, false);
            }
            else
            {
                currentView.CenterPoint = ptMin2d + (ptMax2d - ptMin2d) / 2.0;
                currentView.Height = ptMax2d.Y - ptMin2d.Y;
                currentView.Width = ptMax2d.X - ptMin2d.X;
                ed.SetCurrentView(currentView);
                ed.UpdateScreen();
            }
        }

        /// <summary>
        /// UsePickSet lets the command work with the pickfirst set. Clearing lstEntCopy afterwards
        /// stops a later run from reselecting the same entities.
        /// </summary>
        [CommandMethod("SetSelEnt", CommandFlags.UsePickSet | CommandFlags.Redraw)]
        public static void SelectEnt()
        {
            SetSelEnt(lstEntCopy);
            lstEntCopy = new List<Entity>();
        }
        static void SetSelEnt(List<Entity> lstEnt)
        {
            try
            {
                Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
                Editor ed = doc.Editor;
                List<Autodesk.AutoCAD.DatabaseServices.ObjectId> lst = new List<Autodesk.AutoCAD.DatabaseServices.ObjectId>();
                for (int i = 0; i < lstEnt.Count; i++)
                {
                    lst.Add(lstEnt[i].ObjectId);
                }
                // SetImpliedSelection takes an array, so the ids are copied into one of exactly
                // the right size.
                ObjectId[] ids = new ObjectId[lst.Count];
                lst.CopyTo(ids);

                try
                {

                    // Any exception here or earlier is swallowed, which leaves the selection
                    // unchanged and shows no message.
                    ed.SetImpliedSelection(ids);
                }
                catch
                {
                }
            }
            catch
            { }
        }
        static void ZoomByEnt(Autodesk.AutoCAD.EditorInput.Editor ed, Point2d max_2d, Point2d min_2d)
        {
            char ch = (char)3;
            // Builds ZOOM Window with the lower-left corner then the upper-right corner. ToString
            // uses the invariant culture, so the decimal separator never clashes with the ","
            // between coordinates.
            var strCmd = ch + "ZOOM\nW\n" + min_2d.X.ToString(CultureInfo.InvariantCulture) + "," + min_2d.Y.ToString(CultureInfo.InvariantCulture) + "\n"
                + max_2d.X.ToString(CultureInfo.InvariantCulture) + "," + max_2d.Y.ToString(CultureInfo.InvariantCulture) + "\n";

            // The arguments activate the document, do not wrap up an inactive document, and do not
            // echo the command text.
            ed.Document.SendStringToExecute(strCmd, true, false, false);
        }
    }//class
}
