/*
 * Draws a polyline interactively in model space. AddPolyline asks for a first point, then DwgPl
 * and AddPl call each other recursively, one level per picked point, so a whole drawing session is
 * one nested call chain. DwgPl prompts for the next point and handles keywords, AddPl appends
 * vertices in its own committed transaction, and OpeKeywordU removes the last vertex on U and
 * resumes drawing. The overloads only store width, color, orthogonal and meter-driver settings on
 * the instance, while the corner style lives in a static field shared by every instance.
 */
using System;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace PELRADOR.Common.CAD
{
    public class CADPolyline
    {
        /// <summary>
        /// Static, so a corner style picked in one drawing carries over to later drawings and to
        /// other instances; apart from the keywords, only AddPolylineForMeterDriver resets it, to
        /// S, after its drawing ends.
        /// </summary>
        static string dwgPlType = "S";//绘制多段线类型 S:拐点X坐标不变，F:拐点Y坐标不变，X：斜线

        Database db;
        Document doc;
        Editor ed;
        /// <summary>
        /// consWidth, colorIndex and isOrth keep the values from the last overload that set them;
        /// the parameterless AddPolyline on a fresh instance uses 0, 0 and false.
        /// </summary>
        double consWidth;//绘制的多段线宽度
        int colorIndex;//颜色标识符
        bool isOrth;//是否默认垂直连接

        public CADPolyline(Document doc)
        {
            this.doc = doc;
            db = doc.Database;
            ed = doc.Editor;
        }

        /// <summary>
        /// 公共方法，进行多段线的绘制
        /// </summary>
        /// <param name="consWidth">默认的宽度</param>
        /// <param name="colorIndex">颜色</param>
        /// <returns>返回一条线</returns>
        public Polyline AddPolyline(double consWidth, int colorIndex)
        {
            this.consWidth = consWidth;
            this.colorIndex = colorIndex;
            return AddPolyline();
        }

        /// <summary>
        /// 公共方法，进行多段线的绘制
        /// </summary>
        /// <param name="consWidth">默认的宽度</param>
        /// <param name="colorIndex">颜色</param>
        /// <param name="isOrth">是否进行正交连线</param>
        /// <returns>返回一条线</returns>
        public Polyline AddPolyline(double consWidth, int colorIndex, bool isOrth)
        {
            this.consWidth = consWidth;
            this.colorIndex = colorIndex;
            this.isOrth = isOrth;
            return AddPolyline();
        }

        /// <summary>
        /// 公共方法，进行多段线的绘制
        /// </summary>
        /// <param name="isOrth">是否进行正交连线</param>
        /// <returns>返回一条线</returns>
        public Polyline AddPolyline(bool isOrth)
        {
            this.isOrth = isOrth;
            return AddPolyline();
        }

        //电表驱动器
        private bool isMeterDriver = false;
        /// <summary>
        /// 电表驱动器设置的添加连接线的方法
        /// </summary>
        /// <param name="isMeterDriver">是否是电表驱动器</param>
        /// <returns></returns>
        public Polyline AddPolylineForMeterDriver(bool isMeterDriver)
        {
            this.isMeterDriver = isMeterDriver;
            Polyline temp = AddPolyline();
            // Reset after the drawing returns, since R or another keyword picked during it would
            // otherwise stay in the shared static field.
            dwgPlType = "S";
            return temp;
        }

        /// <summary>
        /// 画线,具体操作 进入该方法
        /// </summary>
        /// <returns>返回一条线</returns>
        public Polyline AddPolyline()
        {
            //第一个点
            PromptPointOptions pPtOpts = new PromptPointOptions("\n请选择一点");
            // Picking this keyword gives Keyword status rather than OK, so it ends the command
            // with null, the same as a cancel.
            pPtOpts.Keywords.Add("Undo", "Undo", "放弃(U)");
            PromptPointResult pPtRes = ed.GetPoint(pPtOpts);
            if (pPtRes.Status != PromptStatus.OK) return null;
            Point3d ptBase = pPtRes.Value;
            Polyline pl = null;
            // DwgPl's bool result is ignored; pl stays null when the user stops before picking a
            // second point.
            DwgPl(ref pl, ptBase);
            return pl;
        }

        /// <summary>
        /// 判断用户的选择，具体进行线的绘制
        /// </summary>
        /// <param name="pl">线对象</param>
        /// <param name="ptBase">起点</param>
        /// <returns></returns>
        private bool DwgPl(ref Polyline pl, Point3d ptBase)
        {
            PromptPointOptions pPtOpts = new PromptPointOptions("\n请选择下一点");
            pPtOpts.Keywords.Add("U", "U", "放弃(U)");
            // S, F and X are offered only in orthogonal mode without the meter-driver flag; with
            // the flag set, R is offered whether or not isOrth is set.
            if (isOrth)
            {
                if (!isMeterDriver)
                {
                    pPtOpts.Keywords.Add("S", "S", "拐点X坐标取起点(S)");
                    pPtOpts.Keywords.Add("F", "F", "拐点X坐标取终点(F)");
                    pPtOpts.Keywords.Add("X", "X", "斜线(X)");
                }
                else
                {
                    pPtOpts.Keywords.Add("R", "R", "带拐点的连接线(R)");
                }
            }

            if (isMeterDriver)
            {
                pPtOpts.Keywords.Add("R", "R", "带拐点的连接线(R)");
            }
            pPtOpts.BasePoint = ptBase;
            pPtOpts.UseBasePoint = true;
            // AllowNone lets Enter end the drawing: it returns None status, which falls through
            // the loop to return false.
            pPtOpts.AllowNone = true;

            PromptPointResult pPtRes;
            while (true)
            {
                pPtRes = ed.GetPoint(pPtOpts);
                if (pPtRes.Status == PromptStatus.OK) break;

                if (pPtRes.Status == PromptStatus.Keyword)
                {
                    // Undo returns without drawing: OpeKeywordU has already removed a point and
                    // carried on drawing from the new end.
                    if (pPtRes.StringResult.Equals("U"))
                    {
                        bool pdU = OpeKeywordU(ptBase, ref pl);
                        if (!pdU) return false;
                        return true;
                    }

                    // Corner-style keywords only update dwgPlType and prompt again for the same
                    // point; cancel or Enter leave through the return false below.
                    if (pPtRes.StringResult.Equals("S"))
                    {
                        //拐点X坐标不变
                        dwgPlType = "S";
                    }
                    else if (pPtRes.StringResult.Equals("F"))
                    {
                        //拐点Y坐标不变
                        dwgPlType = "F";
                    }
                    else if (pPtRes.StringResult.Equals("X"))
                    {
                        //斜线
                        dwgPlType = "X";
                    }
                    else if (pPtRes.StringResult.Equals("R"))
                    {
                        dwgPlType = "R";
                    }

                    else
                        break;
                    continue;
                }
                return false;
            }

            // Only X and Y are kept, so every vertex lies in the XY plane whatever Z the picked
            // points had.
            bool pdi = AddPl(ref pl, new Point2d(ptBase.X, ptBase.Y), new Point2d(pPtRes.Value.X, pPtRes.Value.Y));
            return pdi;
        }

        //操作用户输入U
        private bool OpeKeywordU(Point3d ptBase, ref Polyline pl)
        {
            // U before any segment exists (pl still null) ends the drawing by returning false.
            if (pl != null)
            {
                using (Transaction trans = doc.TransactionManager.StartTransaction())
                {
                    pl = trans.GetObject(pl.ObjectId, OpenMode.ForWrite) as Polyline;
                    // With two vertices, the whole polyline is erased and drawing restarts from
                    // its first vertex (index 0) as a new polyline.
                    if (pl.NumberOfVertices == 2)
                    {
                        //删除这条线
                        ptBase = pl.GetPoint3dAt(pl.NumberOfVertices - 2);
                        pl.Erase();//清除这条线
                        pl = null;
                        trans.Commit();
                        bool pd = DwgPl(ref pl, ptBase);
                        if (!pd) return pd;
                    }
                    else if (pl.NumberOfVertices == 1)
                    {
                        pl.Erase();
                        trans.Commit();
                        return false;
                    }
                    else
                    {
                        // With three or more vertices, only the last one goes. An orthogonal
                        // segment adds a corner vertex, so one U after (0,0)→(0,5)→(10,5) removes
                        // (10,5) and leaves the corner (0,5) as the new end.
                        pl.RemoveVertexAt(pl.NumberOfVertices - 1);
                        trans.Commit();
                    }
                }
                // Resumes prompting from the new last vertex, so undo continues the same recursive
                // drawing instead of returning to the caller.
                ptBase = pl.GetPoint3dAt(pl.NumberOfVertices - 1);
                bool pdU = DwgPl(ref pl, ptBase);
                if (!pdU) return false;
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 添加线操作
        /// </summary>
        /// <param name="pl">线对象</param>
        /// <param name="ptS2d">起点</param>
        /// <param name="ptE2d">拐点和终点</param>
        /// <returns></returns>
        private bool AddPl(ref Polyline pl, Point2d ptS2d, Point2d ptE2d)
        {
            // The lock is taken before the transaction and stays held through the recursive DwgPl
            // call below, so every nested level runs inside the first level's lock and undisposed
            // transaction.
            using (doc.LockDocument())
            {
                using (Transaction trans = doc.TransactionManager.StartTransaction())
                {
                    //块表
                    BlockTable bt = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                    //模型空间
                    BlockTableRecord btr = trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                    Point2d ptMid;
                    #region
                    // A new polyline is built only for the first segment; later calls reopen it
                    // for write by ObjectId, because the object from the previous, committed
                    // transaction is no longer open.
                    if (pl == null)
                    {
                        pl = new Polyline();

                        // A corner is inserted only when isOrth is set and the points differ in
                        // both X and Y. Because the comparison is exact, points aligned on one
                        // axis give a plain two-vertex segment. Bulge 0 keeps segments straight,
                        // and both widths are consWidth.
                        if (isOrth && !ptS2d.X.Equals(ptE2d.X) && !ptS2d.Y.Equals(ptE2d.Y))
                        {
                            pl.AddVertexAt(pl.NumberOfVertices, ptS2d, 0, consWidth, consWidth);
                            //计算拐点

                            if (GetPtMid(dwgPlType, ptS2d, ptE2d, out ptMid))
                            {
                                pl.AddVertexAt(pl.NumberOfVertices, ptMid, 0, consWidth, consWidth);
                            }

                            pl.AddVertexAt(pl.NumberOfVertices, ptE2d, 0, consWidth, consWidth);
                        }
                        else
                        {
                            pl.AddVertexAt(pl.NumberOfVertices, ptS2d, 0, consWidth, consWidth);
                            pl.AddVertexAt(pl.NumberOfVertices, ptE2d, 0, consWidth, consWidth);
                        }

                        pl.ColorIndex = colorIndex;
                        btr.AppendEntity(pl);
                        trans.AddNewlyCreatedDBObject(pl, true);
                    }
                    else
                    {
                        pl = trans.GetObject(pl.ObjectId, OpenMode.ForWrite) as Polyline;
                        Point2d ptStempTemp = pl.GetPoint2dAt(pl.NumberOfVertices - 1);
                        // Here the corner is computed from the polyline's current last vertex
                        // rather than from ptS2d.
                        if (isOrth && !ptStempTemp.X.Equals(ptE2d.X) && !ptStempTemp.Y.Equals(ptE2d.Y))
                        {
                            //计算拐点
                            if (GetPtMid(dwgPlType, ptStempTemp, ptE2d, out ptMid))
                            {
                                pl.AddVertexAt(pl.NumberOfVertices, ptMid, 0, consWidth, consWidth);
                            }
                        }
                        pl.AddVertexAt(pl.NumberOfVertices, ptE2d, 0, consWidth, consWidth);
                    }
                    #endregion

                    trans.Commit();
                    // Commit happens before recursing so the next level can reopen pl. Drawing
                    // then continues from the end point, except for the meter driver outside R
                    // mode, which stops after one segment and returns true.
                    if ((!isMeterDriver) || (isMeterDriver && dwgPlType.Equals("R")))
                    {
                        bool pd = DwgPl(ref pl, new Point3d(ptE2d.X, ptE2d.Y, 0));
                        return pd;
                    }
                    else
                    {
                        return true;
                    }

                }
            }
        }

        /// <summary>
        /// 获得拐点位置，不同的拐点位置，形状就不同了
        /// </summary>
        /// <param name="dwgPlType">不同的连线类型</param>
        /// <param name="ptS2dTemp">首点</param>
        /// <param name="ptE2d">尾点</param>
        /// <param name="ptMid">拐点</param>
        /// <returns></returns>
        private bool GetPtMid(string dwgPlType, Point2d ptS2dTemp, Point2d ptE2d, out Point2d ptMid)
        {
            ptMid = new Point2d();
            // F: the corner takes the end X and the start Y, so the line runs horizontally first;
            // from (0,0) to (10,5) it turns at (10,0).
            if (dwgPlType.Equals("F"))
            {
                ptMid = new Point2d(ptE2d.X, ptS2dTemp.Y);
            }
            else if (dwgPlType.Equals("S") || dwgPlType.Equals("R"))
            {
                // S, and R (the meter driver's line with corners): the corner takes the start X
                // and the end Y, so the line runs vertically first. From (0,0) to (10,5) the
                // corner is (0,5).
                ptMid = new Point2d(ptS2dTemp.X, ptE2d.Y);
            }
            else if (dwgPlType.Equals("X"))
            {
                // X returns false, so the caller adds no corner and the segment stays a straight
                // diagonal.
                return false;
            }
            return true;
        }
    }
}
