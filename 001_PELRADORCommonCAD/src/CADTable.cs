/*
 * Reads a table drawn as lines and text in the active AutoCAD drawing into a DataTable. The user
 * picks two corners, the view is zoomed to that window, and the text/MText and line/polyline
 * entities inside it are selected by type; afterwards the view is restored. GetLstPt turns the
 * axis-aligned segments into grid coordinates, with vertical segments giving column X values and
 * horizontal ones giving row Y values. It stores them in the static lstX and lstY, which
 * GetDataTable and the index helpers then read. Each text's bounding-box centre picks its cell,
 * and several texts in one cell are joined with line breaks.
 */
namespace PELRADOR.Common.CAD
{
    using System.Collections.Generic;
    using System.Data;

    using Autodesk.AutoCAD.ApplicationServices;
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AutoCAD.EditorInput;
    using Autodesk.AutoCAD.Geometry;

    /// <summary>
    /// CAD数据查询
    /// 用于获得CAD表格数据
    /// </summary>
    public class CADTable
    {
        /// <summary>
        /// 距离差
        /// </summary>
        private const double _dist = 0.001;
        /// <summary>
        /// 存储各列的X坐标范围
        /// </summary>
        private static List<double> lstX = null;
        /// <summary>
        /// 存储各行的Y坐标范围
        /// </summary>
        private static List<double> lstY = null;

        /// <summary>
        /// Exposes the shared static list. It is null until GetLstPt first runs, and after a read
        /// it holds the last table's column X values in ascending order.
        /// </summary>
        public static List<double> LstX
        {
            get { return CADTable.lstX; }
            set { CADTable.lstX = value; }
        }

        /// <summary>
        /// After a read this holds the row Y values in descending order, so index 0 is the top edge
        /// of the table.
        /// </summary>
        public static List<double> LstY
        {
            get { return CADTable.lstY; }
            set { CADTable.lstY = value; }
        }

        /// <summary>
        /// 通过CAD表格得到数据表
        /// </summary>
        /// <returns></returns>
        public static DataTable GetDtByCADTable()
        {
            // Stays null when the user cancels either pick, or when the window holds no text or no
            // line/polyline. GetDt itself returns an empty DataTable, not null, when the grid is
            // too small.
            DataTable dt = null;
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Point3d pt1;
            if (CADInteract.SelectPt(ed, "\n请框选选择一个点", out pt1))
            {
                Point3d pt2;
                if (CADInteract.SelectCorner(ed, pt1, "\n请框选选择另一个点", out pt2))
                {
                    // The current view's height, width and centre are kept so ReZoomView can put
                    // the view back after selection, whether or not anything was found. Zooming to
                    // the picked window first keeps on-screen selection from missing objects
                    // outside the old view.
                    using (ViewTableRecord acView = ed.GetCurrentView())
                    {
                        double height = acView.Height;
                        double width = acView.Width;
                        Point2d centerPoint = acView.CenterPoint;
                        CADView.ZoomView(doc, acView, pt1, pt2);

                        //选择矩形范围内文字
                        ObjectId[] textIds;
                        // Grid lines are only collected when at least one text was found.
                        if (CADSSet.GetSSetByCWType(ed, pt1, pt2, "Text", "MText", out textIds))
                        {
                            //选择矩形范围框
                            ObjectId[] curveIds;
                            if (CADSSet.GetSSetByCWType(ed, pt1, pt2, "LINE", "LWPOLYLINE", out curveIds))
                            {
                                dt = GetDt(doc, textIds, curveIds);
                            }
                        }
                        CADView.ReZoomView(doc, acView, height, width, centerPoint);
                    }
                }
            }


            return dt;
        }
        /// <summary>
        /// 通过框选计算得到Datatable
        /// </summary>
        /// <param name="doc">文档</param>
        /// <param name="textIds">文本ID集</param>
        /// <param name="curveIds">曲线ID集</param>
        /// <returns></returns>
        private static DataTable GetDt(Document doc, ObjectId[] textIds, ObjectId[] curveIds)
        {
            DataTable dt = new DataTable();
            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                // Must run before GetDataTable, which reads the lstX/lstY lists it rebuilds. The
                // transaction is used only for reading and is disposed without Commit.
                GetLstPt(tr, curveIds);//获取没每一行和每一列的坐标范围
                // At least two X and two Y values are needed to bound one cell. Otherwise the
                // DataTable has no columns.
                if (lstX.Count > 1 && lstY.Count > 1)
                {
                    //根据坐标范围形成DataTable
                    dt = GetDataTable(tr, textIds);
                }
            }
            return dt;
        }

        /// <summary>
        /// 计算得到DataTable
        /// </summary>
        /// <param name="tr"></param>
        /// <param name="textIds">文本ids</param>
        /// <returns></returns>
        private static DataTable GetDataTable(Transaction tr, ObjectId[] textIds)
        {
            // n grid values bound n-1 cells, so X lines at 0, 10 and 25 give two columns named "0"
            // and "1", and rows are added the same way from lstY.
            DataTable dt = new DataTable();

            int j = 0;
            //新建列数
            for (j = 0; j < lstX.Count - 1; j++)
            {
                dt.Columns.Add(j.ToString());
            }
            //新建行数
            for (j = 0; j < lstY.Count - 1; j++)
            {
                dt.Rows.Add(dt.NewRow());
            }

            //遍历得到每一个点的行数和列数，最后赋值给DataTable

            for (j = 0; j < textIds.Length; j++)
            {
                Entity ent = tr.GetObject(textIds[j], OpenMode.ForRead) as Entity;
                Point3d minPt;
                Point3d maxPt;
                CADEntEdit.GetMinMaxPt(ent, out minPt, out maxPt);
                // The centre of the entity's extents decides the cell. Z is set to 0 because only
                // X and Y are compared.
                Point3d midPt = new Point3d(minPt.X + (maxPt.X - minPt.X) / 2, minPt.Y + (maxPt.Y - minPt.Y) / 2, 0);
                //得到中点是属于哪行哪列
                int r = GetRowIndex(lstY, midPt.Y);
                int c = GetColumnIndex(lstX, midPt.X);

                //按类型装载
                if (ent is DBText)
                {
                    DBText dText = ent as DBText;
                    // A later entity's text is put in front of the existing content, so entities
                    // processed later appear higher in the cell. The order follows the selection
                    // set.
                    if (dt.Rows[r][c] != System.DBNull.Value)
                    {
                        //多行内容
                        dt.Rows[r][c] = dText.TextString + "\r\n" + dt.Rows[r][c].ToString();
                    }
                    else
                    {
                        //单行内容
                        dt.Rows[r][c] = dText.TextString;
                    }

                }
                else if (ent is MText)
                {
                    MText mText = ent as MText;

                    if (dt.Rows[r][c] != System.DBNull.Value)
                    {
                        //多行内容
                        dt.Rows[r][c] = mText.Contents.Replace("\\P", "\r\n") + "\r\n" + dt.Rows[r][c].ToString();
                    }
                    else
                    {
                        //单行内容
                        dt.Rows[r][c] = mText.Contents.Replace("\\P", "\r\n");
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// 得到值所在的列数
        /// </summary>
        /// <param name="lstX"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private static int GetColumnIndex(List<double> lstX, double value)
        {
            // Finds i with lstX[i] <= value < lstX[i+1]. With {0, 10, 25}, a value of 10 gives 1,
            // and 25 matches no band and falls back to 0.
            for (int i = 0; i < lstX.Count - 1; i++)
            {
                if (value > lstX[i] || value == lstX[i])
                {
                    if (value < lstX[i + 1])
                    {
                        return i;
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// 得到值所在的行数
        /// </summary>
        /// <param name="lstY"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private static int GetRowIndex(List<double> lstY, double value)
        {
            // lstY is descending, so the test is lstY[i] >= value > lstY[i+1]. With {30, 20, 0},
            // 25 gives 0, 20 gives 1, and 0 falls back to 0.
            for (int i = 0; i < lstY.Count - 1; i++)
            {
                if (value < lstY[i] || value == lstY[i])
                {
                    if (value > lstY[i + 1])
                    {
                        return i;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// 获取没每一行和每一列的坐标范围
        /// </summary>
        /// <param name="tr"></param>
        /// <param name="curveIds"></param>
        private static void GetLstPt(Transaction tr, ObjectId[] curveIds)
        {
            // Fresh lists replace those of any earlier call.
            lstX = new List<double>();
            lstY = new List<double>();

            for (int i = 0; i < curveIds.Length; i++)
            {
                Curve curve = tr.GetObject(curveIds[i], OpenMode.ForRead) as Curve;
                if (curve is Line)
                {
                    Line line = curve as Line;
                    // A segment counts as vertical when its end X values differ by less than
                    // _dist, and its start X is recorded. Contains compares exactly, so only
                    // identical coordinates are merged. Segments that are neither vertical nor
                    // horizontal are ignored.
                    if (System.Math.Abs(line.StartPoint.X - line.EndPoint.X) < _dist)
                    {
                        //记录X值
                        if (!lstX.Contains(line.StartPoint.X))
                        {
                            lstX.Add(line.StartPoint.X);
                        }

                    }
                    else if (System.Math.Abs(line.StartPoint.Y - line.EndPoint.Y) < _dist)
                    {
                        //记录Y值
                        if (!lstY.Contains(line.StartPoint.Y))
                        {
                            lstY.Add(line.StartPoint.Y);
                        }
                    }

                }
                else if (curve is Polyline)
                {
                    Polyline pline = curve as Polyline;
                    // Each polyline segment is tested like a line; a closing segment of a closed
                    // polyline is visited too.
                    for (int j = 0; j < (pline.Closed ? pline.NumberOfVertices : pline.NumberOfVertices - 1); j++)
                    {
                        // k wraps to 0, so for a closed polyline the last vertex pairs with the
                        // first. Only vertex positions are compared; arc bulges are not
                        // considered.
                        int k = (j + 1) % pline.NumberOfVertices;
                        if (System.Math.Abs(pline.GetPoint3dAt(j).X - pline.GetPoint3dAt(k).X) < _dist)
                        {
                            if (!lstX.Contains(pline.GetPoint3dAt(j).X))
                            {
                                lstX.Add(pline.GetPoint3dAt(j).X);
                            }
                        }
                        else if (System.Math.Abs(pline.GetPoint3dAt(j).Y - pline.GetPoint3dAt(k).Y) < _dist)
                        {
                            if (!lstY.Contains(pline.GetPoint3dAt(j).Y))
                            {
                                lstY.Add(pline.GetPoint3dAt(j).Y);
                            }
                        }
                    }
                }
            }

            // Columns run left to right.
            lstX.Sort();//从小到大排序
            lstY.Sort();//从小到大排序
            // Descending order puts the top row first, matching the comparison in GetRowIndex.
            lstY.Reverse();//将lsty排成从大到小

        }
    }
}
