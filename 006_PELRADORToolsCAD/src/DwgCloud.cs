/*
 * Draws revision clouds as closed polylines of arcs around rectangles and attaches leader notes to
 * them. DwgPolyline turns two corners into four and walks the edges counter-clockwise, adding
 * evenly spaced vertices whose bulge comes from the configured arc angle. It then tags the result
 * with CloudData extended data. ToWriteCloud picks an entity carrying that tag and edits its note
 * in a dialog. It then drags a three-vertex leader and an MText with a jig, where OpRePl
 * repositions both on each cursor move, and keeps the note text in an Xrecord on the cloud. Arc
 * spacing, colour and angle are read from ConfigInfo in the constructor.
 */
namespace PELRADOR.Tools.CAD {
	using System;
	using System.Collections.Generic;
	using PELRADOR.Common.UC;
	using Autodesk.AutoCAD.ApplicationServices;
	using Autodesk.AutoCAD.DatabaseServices;
	using Autodesk.AutoCAD.EditorInput;
	using Autodesk.AutoCAD.Geometry;
	using PELRADOR.Common.CAD;
	using PELRADOR.Common.DAL;
	using System.Drawing;
	using PELRADOR.Tools.CAD.UI;

	/// <summary>
	/// DwgCloud 类
	/// 自动云线
	/// </summary>
	public class DwgCloud
	{
		#region [***********FIELD********]
		private Document _doc;
		private Database _db;
		private Editor _ed;

		/// <summary>
		/// Target chord length between cloud vertices; ToWriteCloud also uses half of it as the
		/// note text height.
		/// </summary>
		private double _splitL = 10;
		private int _iColor = 1;
		/// <summary>
		/// Arc sweep in radians; π gives semicircular scallops.
		/// </summary>
		private double _ange = Math.PI;
		#endregion

		#region[****Initialization****]
		/// <summary>
		/// 构造器
		/// </summary>
		public DwgCloud() {
			_doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
			_db = _doc.Database;
			_ed = _doc.Editor;

			//configData
			this._splitL = ConfigInfo.CloudR;
			this._iColor = ConfigInfo.CloudColor;
			// CloudAngle is in degrees, e.g. 180 becomes π, which DwgPolyline turns into a bulge
			// of tan(π/4) = 1.
			this._ange = (ConfigInfo.CloudAngle * Math.PI / 180);
		}
		#endregion

		#region [*******METHODS********]
		/// <summary>
		/// 自动云线
		/// </summary>
		public void ToDwgCloud() {
			Point3d pt;
			Point3d ptOther;
			if (CADInteract.SelectPt("\n请选择一点", out pt)) {
				// The second point is picked relative to the first, and a cancel at either prompt
				// draws nothing.
				if (CADInteract.SelectCorner(_ed, pt, "\n请选择另一点", out ptOther)) {
					using (Transaction tr = _doc.TransactionManager.StartTransaction()) {
						// The returned polyline is not needed here; Commit makes the appended
						// cloud permanent.
						Polyline pl = DwgPolyline(tr, pt, ptOther);
						tr.Commit();
					}
				}
			}
		}
		/// <summary>
		/// 绘制云线
		/// </summary>
		/// <param name="pt"></param>
		/// <param name="ptOther"></param>
		/// <returns></returns>
		private Polyline DwgPolyline(Transaction tr, Point3d pt, Point3d ptOther) {

			Polyline pl = new Polyline();

			BlockTable bt;
			BlockTableRecord btr;
			RegAppTable rat;
			CADEntAdd.GetBtBtr(_db, tr, out bt, out btr, out rat, OpenMode.ForWrite);

			//获取四个点
			Point2d pt1, pt2, pt3, pt4;
			// pt1..pt4 come back as top-left, bottom-left, bottom-right and top-right, whatever
			// order the two corners were picked in.
			this.GetLstPt(pt, ptOther, out pt1, out pt2, out pt3, out pt4);

			// A polyline bulge is the tangent of a quarter of the arc's included angle, so each
			// chord becomes an arc sweeping _ange; with a positive bulge and the counter-clockwise
			// walk below, each arc bows to the right of travel, which is outside the rectangle.
			double tbAngle = Math.Tan(this._ange / 4);
			// m is the running vertex index shared by the four side methods, so each side appends
			// after the previous one.
			int m = 0;
			//添加点
			this.DwgSplit12(pl, tbAngle, pt1, pt2, ref m);
			this.DwgSplit23(pl, tbAngle, pt2, pt3, ref m);
			this.DwgSplit34(pl, tbAngle, pt3, pt4, ref m);
			this.DwgSplit41(pl, tbAngle, pt4, pt1, ref m);

			pl.ColorIndex = this._iColor;
			// Closing joins the last top-edge vertex back to pt1, and that closing segment takes
			// the last vertex's bulge.
			pl.Closed = true;
			btr.AppendEntity(pl);
			tr.AddNewlyCreatedDBObject(pl, true);

			// The CloudData application name is what ToWriteCloud's selection filters on to
			// recognise clouds.
			CADXData.SetXDataEasy(_db, tr, rat, pl, "CloudData", "");
			return pl;
		}
		/// <summary>
		/// 得到矩形的四个点
		/// </summary>
		/// <param name="pt"></param>
		/// <param name="ptOther"></param>
		/// <param name="pt1"></param>
		/// <param name="pt2"></param>
		/// <param name="pt3"></param>
		/// <param name="pt4"></param>
		private void GetLstPt(Point3d pt, Point3d ptOther, out Point2d pt1, out Point2d pt2, out Point2d pt3, out Point2d pt4) {
			// Example: pt = (10,20) and ptOther = (0,5) take the last branch, giving pt1 = (0,20),
			// pt2 = (0,5), pt3 = (10,5) and pt4 = (10,20).
			if (pt.X < ptOther.X) {
				if (pt.Y < ptOther.Y) {
					pt1 = new Point2d(pt.X, ptOther.Y);
					pt2 = new Point2d(pt.X, pt.Y);
					pt3 = new Point2d(ptOther.X, pt.Y);
					pt4 = new Point2d(ptOther.X, ptOther.Y);
				} else {
					pt1 = new Point2d(pt.X, pt.Y);
					pt2 = new Point2d(pt.X, ptOther.Y);
					pt3 = new Point2d(ptOther.X, ptOther.Y);
					pt4 = new Point2d(ptOther.X, pt.Y);
				}
			} else {
				if (pt.Y < ptOther.Y) {
					pt1 = new Point2d(ptOther.X, ptOther.Y);
					pt2 = new Point2d(ptOther.X, pt.Y);
					pt3 = new Point2d(pt.X, pt.Y);
					pt4 = new Point2d(pt.X, ptOther.Y);
				} else {
					pt1 = new Point2d(ptOther.X, pt.Y);
					pt2 = new Point2d(ptOther.X, ptOther.Y);
					pt3 = new Point2d(pt.X, ptOther.Y);
					pt4 = new Point2d(pt.X, pt.Y);
				}
			}
		}
		/// <summary>
		/// 1-2连接
		/// </summary>
		/// <param name="pl"></param>
		/// <param name="pt1"></param>
		/// <param name="pt2"></param>
		private void DwgSplit12(Polyline pl, double RB, Point2d pt1, Point2d pt2, ref int m) {
			//分配拆分个数
			double y = pt1.Y - pt2.Y;
			// The side length divided by _splitL is rounded to a whole number of arcs; e.g. a
			// 34-unit side with _splitL 10 gives 3 arcs of 11.33, with vertices at pt1.Y,
			// pt1.Y-11.33 and pt1.Y-22.67. A side of at most half _splitL rounds to 0 and adds no
			// vertex.
			int ycs = (int)Math.Round(y / this._splitL, 0);
			//分配拆分个数
			double dY = y / ycs;
			// The side's end corner is not added here, because it is the next side's first vertex;
			// this keeps corners from appearing twice.
			for (int i = m; i < m + ycs; i++) {
				Point2d ptY = new Point2d(pt1.X, pt1.Y - dY * (i - m));
				pl.AddVertexAt(i, ptY, RB, 0, 0);
			}
			//累加
			m = m + ycs;
		}
		/// <summary>
		/// 3-4连接
		/// </summary>
		/// <param name="pl"></param>
		/// <param name="pt3"></param>
		/// <param name="pt4"></param>
		private void DwgSplit34(Polyline pl, double RB, Point2d pt3, Point2d pt4, ref int m) {
			//分配拆分个数
			double y = pt4.Y - pt3.Y;
			// The right side runs upward from pt3 to pt4, so y is positive and the vertices climb
			// from pt3.
			int ycs = (int)Math.Round(y / this._splitL, 0);
			//分配拆分个数
			double dY = y / ycs;
			for (int i = m; i < m + ycs; i++) {
				Point2d ptY = new Point2d(pt3.X, pt3.Y + dY * (i - m));
				pl.AddVertexAt(i, ptY, RB, 0, 0);
			}
			//累加
			m = m + ycs;
		}
		/// <summary>
		/// 2-3连接
		/// </summary>
		/// <param name="pl"></param>
		/// <param name="pt2"></param>
		/// <param name="pt3"></param>
		private void DwgSplit23(Polyline pl, double RB, Point2d pt2, Point2d pt3, ref int m) {
			//分配拆分个数
			double x = pt3.X - pt2.X;
			// The bottom side runs rightward from pt2, with the same rounding rule as the other
			// sides.
			int xcs = (int)Math.Round(x / this._splitL, 0);
			//分配拆分个数
			double dX = x / xcs;
			for (int i = m; i < m + xcs; i++) {
				Point2d ptX = new Point2d(pt2.X + dX * (i - m), pt2.Y);
				pl.AddVertexAt(i, ptX, RB, 0, 0);
			}
			//累加
			m = m + xcs;
		}
		/// <summary>
		/// 4-1连接
		/// </summary>
		/// <param name="pl"></param>
		/// <param name="pt4"></param>
		/// <param name="pt1"></param>
		private void DwgSplit41(Polyline pl, double RB, Point2d pt4, Point2d pt1, ref int m) {
			//分配拆分个数
			double x = pt4.X - pt1.X;
			int xcs = (int)Math.Round(x / this._splitL, 0);
			//分配拆分个数
			double dX = x / xcs;
			// The top side runs leftward from pt4 toward pt1; pt1 is reached through the closing
			// segment rather than as a new vertex.
			for (int i = m; i < m + xcs; i++) {
				Point2d ptX = new Point2d(pt4.X - dX * (i - m), pt4.Y);
				pl.AddVertexAt(i, ptX, RB, 0, 0);
			}
			//累加
			m = m + xcs;
		}

		/// <summary>
		/// 画云线
		/// </summary>
		/// <param name="tr"></param>
		/// <param name="lstEnt"></param>
		internal void ToDwgCloud(Transaction tr, List<Entity> lstEnt) {
			Point3d pt;
			Point3d ptOther;
			// Each entity gets its own cloud around its bounding extents; the caller owns the
			// transaction and must commit it.
			for (int i = 0; i < lstEnt.Count; i++) {
				Entity item = lstEnt[i];
				CADEntEdit.GetMinMaxPt(item, out pt, out ptOther);
				DwgPolyline(tr, pt, ptOther);
			}
		}

        /// <summary>
        /// 画云线备注
        /// </summary>
        public void ToWriteCloud()
        {
            string exAppName = "CloudExData";
            ObjectId entId;
            // Only entities whose extended data carries CloudData can be picked, which are the
            // ones DwgPolyline creates.
            if (CADInteract.SelectByXData(this._ed, "\n请选择云线", "CloudData", out entId))
            {
                using (Transaction tr = this._doc.TransactionManager.StartTransaction())
                {
                    Entity ent = tr.GetObject(entId, OpenMode.ForRead) as Entity;
                    this.ToWriteCloud(tr, ent, exAppName, false);
                    tr.Commit();
                }
            }
        }
        /// <summary>
        /// 画云线备注
        /// </summary>
        /// <param name="tr"></param>
        /// <param name="ent"></param>
        /// <param name="exAppName"></param>
        /// <param name="isDoubleChick"></param>
        public void ToWriteCloud(Transaction tr, Entity ent, string exAppName, bool isDoubleChick)
        {
            #region[fun]
            // The entity arrives open for read and is upgraded because the Xrecord is written to
            // it after the jig.
            ent.UpgradeOpen();
            Dictionary<string, string> dicXdata = CADExRecord.GetDicXrecord(tr, ent);
            // When no note is stored under exAppName, a new one-entry dictionary holding an empty
            // string is used, so the dialog opens blank and the lookup below cannot fail.
            if (dicXdata == null || !dicXdata.ContainsKey(exAppName))
            {
                dicXdata = new Dictionary<string, string>();
                dicXdata.Add(exAppName, string.Empty);
            }
            frmWriteCloudData frmDi = new frmWriteCloudData();
            frmDi.StrInfo = dicXdata[exAppName];
            if (frmDi.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Point3d ptMin, ptMax;
                CADEntEdit.GetMinMaxPt(ent, out ptMin, out ptMax);
                // The leader starts at the centre of the cloud's extents; pt2 starts at the origin
                // and pt3 200 units to its right, and OpRePl moves them during the jig.
                Point2d pt1 = new Point2d(ptMin.X + (ptMax.X - ptMin.X) / 2, ptMin.Y + (ptMax.Y - ptMin.Y) / 2);
                Point2d pt2 = new Point2d();
                Point2d pt3 = new Point2d(pt2.X + 200, pt2.Y);

                Polyline plLine = new Polyline();
                plLine.AddVertexAt(0, pt1, 0, 0, 0);
                plLine.AddVertexAt(1, pt2, 0, 0, 0);
                plLine.AddVertexAt(2, pt3, 0, 0, 0);

                BlockTable bt;
                BlockTableRecord btr;
                RegAppTable rat;
                CADEntAdd.GetBtBtr(ent.Database, tr, out bt, out btr, out rat, OpenMode.ForWrite);

                plLine.Color = ent.Color;
                btr.AppendEntity(plLine);
                tr.AddNewlyCreatedDBObject(plLine, true);
                MText mtextInfo = new MText();
                mtextInfo.Contents = frmDi.StrInfo.Replace("\r\n", "\\P");
                mtextInfo.Color = ent.Color;
                // Text height is half the arc spacing, e.g. 5 when CloudR is 10.
                mtextInfo.TextHeight = this._splitL / 2;
                mtextInfo.Location = new Point3d(pt2.X, pt2.Y + ptMax.Y - ptMin.Y + 1, 0);

                btr.AppendEntity(mtextInfo);
                tr.AddNewlyCreatedDBObject(mtextInfo, true);
                List<Entity> perEnt = new List<Entity>();
                perEnt.Add(plLine);
                perEnt.Add(mtextInfo);
                //点击的对象
                List<object> lstObj = new List<object>();
                lstObj.Add(plLine);
                lstObj.Add(mtextInfo);
                lstObj.Add(ent);
                #endregion

                Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
                Editor ed = doc.Editor;
                int m = 0;
                while (true)
                {
                    #region[while]
                    Point3d ptReturn;
                    // The jig moves the leader and note with the cursor through OpRePl; true means
                    // a point was accepted.
                    if (CADJigDelegate.Jig(ed, perEnt, "请选择拐点位置", OpRePl, out ptReturn, lstObj))
                    {
                        Point3dCollection iCol = new Point3dCollection();
                        // Moving vertex 0 to the first intersection with the cloud makes the
                        // leader start on the cloud outline instead of its centre; with no hit,
                        // the centre is kept.
                        plLine.IntersectWith(ent, Intersect.OnBothOperands, iCol, IntPtr.Zero, IntPtr.Zero);
                        if (iCol.Count > 0)
                        {
                            plLine.SetPointAt(0, new Point2d(iCol[0].X, iCol[0].Y));
                        }
                        // The note text is saved only on acceptance, under exAppName, so the next
                        // edit of the same cloud shows it again.
                        CADExRecord.WriteXrecord(tr, ent, exAppName, frmDi.StrInfo);
                        break;
                    }
                    else
                    {
                        // When started by a double-click, a failed jig is retried up to three more
                        // times before the leader and note are erased.
                        if (isDoubleChick && m < 3)
                        {
                            m++;
                            continue;
                        }
                        // The leader and the note text added earlier in this transaction are
                        // erased on cancel.
                        plLine.Erase();
                        mtextInfo.Erase();
                        break;
                    }
                    #endregion
                }

            }
        }

        /// <summary>
        /// 画拐线
        /// </summary>
        /// <param name="ent"></param>
        /// <param name="ptTo"></param>
        /// <param name="lstObj"></param>
        private void OpRePl(Entity ent, Point3d ptTo, List<object> lstObj)
        {
            Polyline plLine = lstObj[0] as Polyline;
            MText mtextInfo = lstObj[1] as MText;
            Polyline plCloud = lstObj[2] as Polyline;
            Point3d ptMin, ptMax;

            // Vertex 1 is the knee of the leader and follows the cursor.
            plLine.SetPointAt(1, new Point2d(ptTo.X, ptTo.Y));
            Point3d pt1 = plLine.GetPoint3dAt(0);

            CADEntEdit.GetMinMaxPt(mtextInfo, out ptMin, out ptMax);
            // If the knee is to the right of the leader's start, the tail runs right by the note
            // width plus 2 and the note sits at the knee; otherwise the tail runs left and the
            // note sits at the tail end. Example: a note 30 wide with the knee at (100,50) puts
            // the tail end at (132,50).
            if (pt1.X < ptTo.X)
            {
                plLine.SetPointAt(2, new Point2d(ptTo.X + ptMax.X - ptMin.X + 2, ptTo.Y));
                Point3d pt = plLine.GetPoint3dAt(1);
                // The note is lifted by its own height plus 1 above the tail.
                CADEntEdit.Move(mtextInfo, mtextInfo.Location, new Point3d(pt.X, pt.Y + ptMax.Y - ptMin.Y + 1, 0));
            }
            else
            {
                plLine.SetPointAt(2, new Point2d(ptTo.X - (ptMax.X - ptMin.X) - 2, ptTo.Y));
                Point3d pt = plLine.GetPoint3dAt(2);
                CADEntEdit.Move(mtextInfo, mtextInfo.Location, new Point3d(pt.X, pt.Y + ptMax.Y - ptMin.Y + 1, 0));
            }
        }
        #endregion
    }
}
