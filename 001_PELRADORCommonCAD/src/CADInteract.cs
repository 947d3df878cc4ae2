/*
 * Wraps AutoCAD editor prompts in bool-returning helpers. Each helper asks the user for a point, a
 * corner, one entity or a selection set, and hands the result back through out parameters. Most
 * operations come in two forms: one reads the editor of the active MDI document itself, and the
 * other takes an Editor so the caller chooses the drawing. Every helper treats only
 * PromptStatus.OK as success. Cancel, Enter, keywords and errors all return false with a
 * placeholder out value (the origin, ObjectId.Null or a null array). The XData pickers loop and
 * SelectText recurses, re-prompting until a pick qualifies or the user stops.
 */
using System;

using System.Collections.Generic;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;



namespace PELRADOR.Common.CAD
{
    /// <summary>
    /// AutoCAD 交互类
    /// </summary>
    public static class CADInteract
    {
        #region 文档编辑器获取点信息

        #region 获取点
        /// <summary>
        /// 获取点
        /// </summary>
        /// <param name="strMsg">提示字符串"选择XX"</param>
        /// <param name="pt">获取点</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectPt(string strMsg, out Point3d pt)
        {
            // Reads the active MDI document at call time, so the prompt appears in whichever
            // drawing has focus. doc is dereferenced without a check, so this overload needs an
            // open document.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor; //定义Interact
            PromptPointOptions pPtOpts = new PromptPointOptions(strMsg);
            // Registering Undo lets the user type U at the prompt. GetPoint then reports
            // PromptStatus.Keyword rather than OK, so this method returns false exactly as it does
            // for a cancel, and the caller cannot tell the two apart from the result.
            pPtOpts.Keywords.Add("Undo", "Undo", "放弃(U)");
            PromptPointResult pPtRes = ed.GetPoint(pPtOpts); //选取点

            // Only OK counts as a pick. Cancel, Keyword, None and Error all fall through to the
            // else branch.
            if (pPtRes.Status == PromptStatus.OK)
            {
                pt = pPtRes.Value;
                return true;
            }
            else
            {
                // The origin is a real coordinate, so it only fills the out parameter. Callers
                // must use the false return, not this value, to learn that nothing was picked.
                pt = new Point3d(0, 0, 0);
                return false;
            }

        }
        #endregion

        #region 获取对角点
        /// <summary>
        /// 获取指定点作为基点的对角点
        /// </summary>
        /// <param name="strMsg">提示消息</param>
        /// <param name="pt">基点</param>
        /// <param name="ptOther">对角点</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectOtherPt(string strMsg, Point3d pt, out Point3d ptOther)
        {
            // Same active-document lookup as the first SelectPt: the prompt goes to the drawing
            // that has focus when this is called.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            PromptPointOptions pPtOpts = new PromptPointOptions(strMsg);
            pPtOpts.Keywords.Add("Undo", "Undo", "放弃(U)");
            // With BasePoint set and UseBasePoint on, AutoCAD draws a rubber-band line from pt to
            // the cursor while the user picks the second point.
            pPtOpts.BasePoint = pt;
            pPtOpts.UseBasePoint = true;
            // AllowNone lets the user press Enter instead of picking. That gives
            // PromptStatus.None, which this method maps to false with ptOther at the origin, so
            // Enter ends input without being an error status.
            pPtOpts.AllowNone = true;
            PromptPointResult pPtRes = ed.GetPoint(pPtOpts); //选取点

            if (pPtRes.Status == PromptStatus.OK)
            {
                ptOther = pPtRes.Value;
                return true;
            }
            else
            {
                ptOther = new Point3d(0, 0, 0);
                return false;
            }
        }
        #endregion

        #region 获取矩形框的对角点
        /// <summary>
        /// 获取矩形框的对角点
        /// </summary>
        /// <param name="pt">基点</param>
        /// <param name="strMsg">提示消息</param>
        /// <param name="ptOther">对角点</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectCorner(Point3d pt, string strMsg, out Point3d ptOther)
        {
            // Needs an open document for the same reason as the other active-document overloads.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            PromptPointOptions pPtOpts = new PromptPointOptions(strMsg);
            pPtOpts.Keywords.Add("Undo", "Undo", "放弃(U)");
            // GetCorner draws a rubber-band rectangle anchored at pt, so the returned point is the
            // opposite corner of the box. For example, base (0,0,0) and a pick at (10,5,0)
            // describe a 10 by 5 rectangle.
            PromptPointResult pPtRes = ed.GetCorner(strMsg, pt); //选取点

            if (pPtRes.Status == PromptStatus.OK)
            {
                ptOther = pPtRes.Value;

                return true;
            }
            else
            {
                ptOther = new Point3d(0, 0, 0);
                return false;
            }

        }
        #endregion

        #region 基于指定的编辑器获取点
        /// <summary>
        /// 获取点
        /// </summary>
        /// <param name="ed">编辑器</param>
        /// <param name="strMsg">提示字符串"选择XX"</param>
        /// <param name="pt">获取点</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectPt(Editor ed, string strMsg, out Point3d pt)
        {
            // Same flow as the active-document SelectPt, but it prompts in the supplied editor, so
            // the caller decides which drawing receives the prompt.
            PromptPointOptions pPtOpts = new PromptPointOptions(strMsg);
            pPtOpts.Keywords.Add("Undo", "Undo", "放弃(U)");
            PromptPointResult pPtRes = ed.GetPoint(pPtOpts); //选取点

            if (pPtRes.Status == PromptStatus.OK)
            {
                pt = pPtRes.Value;
                return true;
            }
            else
            {
                // Failure leaves the origin in pt, so the bool is the only reliable signal of a
                // pick.
                pt = new Point3d(0, 0, 0);
                return false;
            }

        }
        #endregion

        #region 基于指定的编辑器获取指定点作为基点的对角点
        /// <summary>
        /// 获取指定点作为基点的对角点
        /// </summary>
        /// <param name="ed">编辑器</param>
        /// <param name="strMsg">提示消息</param>
        /// <param name="pt">基点</param>
        /// <param name="ptOther">对角点</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectOtherPt(Editor ed, string strMsg, Point3d pt, out Point3d ptOther)
        {
            PromptPointOptions pPtOpts = new PromptPointOptions(strMsg);
            pPtOpts.Keywords.Add("Undo", "Undo", "放弃(U)");
            // The supplied pt anchors the rubber-band line, so the user sees the second point
            // relative to the first.
            pPtOpts.BasePoint = pt;
            pPtOpts.UseBasePoint = true;
            // Enter returns PromptStatus.None, which lands in the false branch like a cancel.
            pPtOpts.AllowNone = true;
            PromptPointResult pPtRes = ed.GetPoint(pPtOpts); //选取点

            if (pPtRes.Status == PromptStatus.OK)
            {
                ptOther = pPtRes.Value;
                return true;
            }
            else
            {
                ptOther = new Point3d(0, 0, 0);
                return false;
            }
        }
        #endregion

        #region 基于指定的编辑器获取矩形框的对角点
        /// <summary>
        /// 获取矩形框的对角点
        /// </summary>
        /// <param name="pt">基点</param>
        /// <param name="ed">编辑器</param>
        /// <param name="strMsg">提示消息</param>
        /// <param name="ptOther">对角点</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectCorner(Editor ed, Point3d pt, string strMsg, out Point3d ptOther)
        {
            PromptPointOptions pPtOpts = new PromptPointOptions(strMsg);
            pPtOpts.Keywords.Add("Undo", "Undo", "放弃(U)");
            // The rectangle is anchored at pt in the editor passed in. ptOther is the corner
            // diagonally opposite it.
            PromptPointResult pPtRes = ed.GetCorner(strMsg, pt); //选取点

            if (pPtRes.Status == PromptStatus.OK)
            {
                ptOther = pPtRes.Value;

                return true;
            }
            else
            {
                ptOther = new Point3d(0, 0, 0);
                return false;
            }
        }
        #endregion

        #endregion

        #region 获取文档编辑器获取实体单个信息
        /// <summary>
        /// 获取实体
        /// </summary>
        /// <param name="strMsg">提示字符串"选择XX"</param>
        /// <param name="entId">获取实体</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectEnt(string strMsg, out ObjectId entId)
        {
            // Uses the active document's editor, so the pick happens in the drawing that currently
            // has focus.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor; //定义Interact
            PromptEntityOptions pEntOpts = new PromptEntityOptions(strMsg); //取当前实体
            // GetEntity lets the user pick one object with a single click. The result carries both
            // the ObjectId and the pick point; only the id is kept here.
            PromptEntityResult pEntRes = ed.GetEntity(pEntOpts); //选取实体

            if (pEntRes.Status == PromptStatus.OK)
            {
                entId = pEntRes.ObjectId;
                return true;
            }
            else
            {
                // ObjectId.Null marks failure. Its IsNull is true, so callers can test either the
                // return value or entId.IsNull.
                entId = ObjectId.Null;
                return false;
            }

        }
        #endregion

        #region 获取指定编辑器获取实体的单个信息
        /// <summary>
        /// 获取指定编辑器获取实体
        /// </summary>
        /// <param name="ed">编辑器</param>
        /// <param name="strMsg">提示字符串"选择XX"</param>
        /// <param name="entId">获取实体</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectEnt(Editor ed, string strMsg, out ObjectId entId)
        {
            PromptEntityOptions pEntOpts = new PromptEntityOptions(strMsg); //取当前实体
            // No allowed classes are set, so any entity type can be returned.
            PromptEntityResult pEntRes = ed.GetEntity(pEntOpts); //选取实体

            if (pEntRes.Status == PromptStatus.OK)
            {
                entId = pEntRes.ObjectId;
                return true;
            }
            else
            {
                entId = ObjectId.Null;
                return false;
            }

        }
        #endregion

        #region 获取限定类型的实体
        /// <summary>
        /// 获得限定类型的实体
        /// </summary>
        /// <param name="strMsg">提示字符串</param>
        /// <param name="type">实体类型</param>
        /// <param name="entId">返回实体ID</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectEntByType(string strMsg, System.Type type, out ObjectId entId)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor; //定义Interact
            PromptEntityOptions pEntOpts = new PromptEntityOptions(strMsg); //取当前实体
            // SetRejectMessage comes before AddAllowedClass because the API requires a reject
            // message once the allowed classes are restricted. The prompt text doubles as the
            // message shown when the user picks an object of another type.
            pEntOpts.SetRejectMessage(strMsg);
            // The true argument asks for an exact class match, so a subclass of type is refused.
            // For example, with typeof(DBText) an AttributeReference, which derives from DBText,
            // would not be accepted.
            pEntOpts.AddAllowedClass(type, true); //限定类型            
            // A pick of a disallowed type is handled inside GetEntity, which shows the reject
            // message and asks again. The call therefore returns only with an allowed type, a
            // cancel or an error.
            PromptEntityResult pEntRes = ed.GetEntity(pEntOpts); //选取实体           

            if (pEntRes.Status == PromptStatus.OK)
            {
                entId = pEntRes.ObjectId;
                return true;
            }
            else
            {
                entId = ObjectId.Null;
                return false;
            }
        }
        #endregion

        #region 基于指定的编辑器获取获得限定类型的实体
        /// <summary>
        /// 获得限定类型的实体
        /// </summary>
        /// <param name="ed">编辑器</param>
        /// <param name="strMsg">提示字符串</param>
        /// <param name="type">实体类型</param>
        /// <param name="entId">返回实体ID</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectEntByType(Editor ed, string strMsg, System.Type type, out ObjectId entId)
        {
            PromptEntityOptions pEntOpts = new PromptEntityOptions(strMsg); //取当前实体
            // Same ordering rule as above: the reject message must be set before any allowed class
            // is added.
            pEntOpts.SetRejectMessage(strMsg);
            pEntOpts.AddAllowedClass(type, true); //限定类型            
            PromptEntityResult pEntRes = ed.GetEntity(pEntOpts); //选取实体           

            if (pEntRes.Status == PromptStatus.OK)
            {
                entId = pEntRes.ObjectId;
                return true;
            }
            else
            {
                entId = ObjectId.Null;
                return false;
            }
        }

        /// <summary>
        /// 获得限定类型的实体
        /// </summary>
        /// <param name="ed">编辑器</param>
        /// <param name="strMsg">提示字符串</param>
        /// <param name="lstType">实体类型队列</param>
        /// <param name="entId">返回实体ID</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectEntByType(Editor ed, string strMsg, List<System.Type> lstType, out ObjectId entId)
        {
            PromptEntityOptions pEntOpts = new PromptEntityOptions(strMsg); //取当前实体
            pEntOpts.SetRejectMessage(strMsg);
            // Each type in lstType becomes its own allowed class, so the pick may be any one of
            // them. An empty list adds no restriction and any entity is accepted; a null list
            // throws at the foreach.
            foreach (Type type in lstType)
            {
                pEntOpts.AddAllowedClass(type, true); //限定类型 
            }

            PromptEntityResult pEntRes = ed.GetEntity(pEntOpts); //选取实体           

            if (pEntRes.Status == PromptStatus.OK)
            {
                entId = pEntRes.ObjectId;
                return true;
            }
            else
            {
                entId = ObjectId.Null;
                return false;
            }
        }

        /// <summary>
        /// 获得限定类型的实体与拾取点
        /// </summary>
        /// <param name="ed">编辑器</param>
        /// <param name="strMsg">提示字符串</param>
        /// <param name="lstType">实体类型队列</param>
        /// <param name="entId">返回实体ID</param>
        /// <param name="ptBlockSel">拾取点</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectEntByType(Editor ed, string strMsg, List<System.Type> lstType, out ObjectId entId, out Point3d ptBlockSel)
        {
            // ptBlockSel is set to the origin up front so the out parameter is assigned on the
            // failure path. A false return leaves it at (0,0,0).
            ptBlockSel = new Point3d();
            PromptEntityOptions pEntOpts = new PromptEntityOptions(strMsg); //取当前实体
            pEntOpts.SetRejectMessage(strMsg);
            foreach (Type type in lstType)
            {
                pEntOpts.AddAllowedClass(type, true); //限定类型 
            }

            PromptEntityResult pEntRes = ed.GetEntity(pEntOpts); //选取实体           

            if (pEntRes.Status == PromptStatus.OK)
            {
                // PickedPoint is where the user clicked on the entity. SelectText uses it to work
                // out which attribute of a block was hit.
                ptBlockSel = pEntRes.PickedPoint;
                entId = pEntRes.ObjectId;
                return true;
            }
            else
            {
                entId = ObjectId.Null;
                return false;
            }
        }
        #endregion

        #region 获取指定XData的实体
        #region 文档编辑器中
        /// <summary>
        /// 获取指定XData的实体
        /// </summary>
        /// <param name="strMsg">提示字符串</param>
        /// <param name="appName">AppName名称</param>
        /// <param name="entId">返回实体ID</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectByXData(string strMsg, string appName,out ObjectId entId)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor; //定义Interact
            // No allowed classes or reject message are set, so any entity can be picked. The XData
            // test is applied after each pick inside the loop below.
            PromptEntityOptions pEntOpts = new PromptEntityOptions(strMsg); //取当前实体

            // The loop keeps prompting until a pick carries XData registered under appName, or the
            // prompt ends with a non-OK status. A pick without that XData is dropped silently and
            // the same prompt is shown again.
            while (true)
            {
                PromptEntityResult pEntRes = ed.GetEntity(pEntOpts); //选取实体

                if (pEntRes.Status == PromptStatus.OK)
                {
                    entId = pEntRes.ObjectId;

                    //校验选择实体是否是需要获取的XData实体
                    string str;
                    // Only the boolean result of CADXData.TryGetXData on the editor's database
                    // decides acceptance. The string it returns is not kept.
                    if (CADXData.TryGetXData(ed.Document.Database, entId, appName, out str))
                    {
                        return true;
                    }
                    else
                    {
                        // The id is cleared before the next loop pass so a rejected pick is never
                        // what the method returns.
                        entId = ObjectId.Null;
                        continue;
                    }
                }
                else
                {
                    entId = ObjectId.Null;
                    // break leads to the shared failure exit below. The return true above is the
                    // only way out with a result.
                    break;
                }
            }
            // Reached only through the break, that is, after a non-OK prompt status.
            entId = ObjectId.Null;
            return false;
        }
        #endregion

        #region 基于编辑器以及附加上一个信息的
        /// <summary>
        /// 获取指定XData的实体
        /// </summary>
        /// <param name="ed">编辑器</param>
        /// <param name="strMsg">提示字符串</param>
        /// <param name="appName">AppName名称</param>
        /// <param name="entId">返回实体ID</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectByXData(Editor ed, string strMsg, string appName, out ObjectId entId)
        {
            // Works like the active-document SelectByXData, but prompts and reads XData through
            // the editor passed in.
            PromptEntityOptions pEntOpts = new PromptEntityOptions(strMsg); //取当前实体

            while (true)
            {
                PromptEntityResult pEntRes = ed.GetEntity(pEntOpts); //选取实体

                if (pEntRes.Status == PromptStatus.OK)
                {
                    entId = pEntRes.ObjectId;

                    //校验选择实体是否是需要获取的XData实体
                    string str;
                    // The database comes from ed.Document, so the XData is read from the same
                    // drawing the user picked in, even when ed is not the active document's
                    // editor.
                    if (CADXData.TryGetXData(ed.Document.Database, entId, appName, out str))
                    {
                        return true;
                    }
                    else
                    {
                        entId = ObjectId.Null;
                        continue;
                    }
                }
                else
                {
                    entId = ObjectId.Null;
                    break;
                }
            }
            entId = ObjectId.Null;
            return false;
        }
        #endregion

        #region 从文档编辑器获取指定的XData的实体，并附带获取选择点
        /// <summary>
        /// 获取指定XData的实体
        /// </summary>
        /// <param name="ed">编辑器</param>
        /// <param name="strMsg">提示字符串</param>
        /// <param name="appName">AppName名称</param>
        /// <param name="entId">返回实体ID</param>
        /// <param name="pt">拾取点</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectByXData(Editor ed, string strMsg, string appName, out ObjectId entId, out Point3d pt)
        {
            // pt is preset to the origin so it is assigned when the loop exits through break. It
            // is overwritten with PickedPoint only once a pick passes the XData test, so the point
            // of a rejected pick never reaches the caller.
            pt = new Point3d();
            PromptEntityOptions pEntOpts = new PromptEntityOptions(strMsg); //取当前实体

            while (true)
            {
                PromptEntityResult pEntRes = ed.GetEntity(pEntOpts); //选取实体

                if (pEntRes.Status == PromptStatus.OK)
                {
                    entId = pEntRes.ObjectId;

                    //校验选择实体是否是需要获取的XData实体
                    string str;
                    if (CADXData.TryGetXData(ed.Document.Database, entId, appName, out str))
                    {
                        // The point is taken from the same result as the accepted id, so the two
                        // always describe the same click.
                        pt = pEntRes.PickedPoint;
                        return true;
                    }
                    else
                    {
                        entId = ObjectId.Null;
                        continue;
                    }
                }
                else
                {
                    entId = ObjectId.Null;
                    break;
                }
            }
            entId = ObjectId.Null;
            return false;
        }
        #endregion
        #endregion

        #region 获取文档编辑器的实体集
        /// <summary>
        /// 获取实体
        /// </summary>
        /// <param name="strMsg">提示字符串"选择XX"</param>
        /// <param name="entIds">获取实体集</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectEntIds(string strMsg, out ObjectId[] entIds)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor; //定义Interact
            PromptEntityOptions pEntOpts = new PromptEntityOptions(strMsg); //取当前实体
            // GetSelection with neither options nor filter shows AutoCAD's standard
            // object-selection prompt and accepts any entities. The user ends the set with Enter.
            PromptSelectionResult pEntRes = ed.GetSelection(); //选取实体

            if (pEntRes.Status == PromptStatus.OK)
            {
                // GetObjectIds turns the finished selection set into an array of ids.
                entIds = pEntRes.Value.GetObjectIds();
                return true;
            }
            else
            {
                // Unlike the single-entity pickers, failure here yields null rather than an empty
                // array. Reading Length without checking the bool first throws a
                // NullReferenceException.
                entIds = null;
                return false;
            }
        }
        #endregion

        #region 获取指定编辑器的实体集
        /// <summary>
        /// 获取实体
        /// </summary>
        /// <param name="ed">编辑器</param>
        /// <param name="strMsg">提示字符串"选择XX"</param>
        /// <param name="entIds">获取实体集</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectEntIds(Editor ed, string strMsg, out ObjectId[] entIds)
        {
            PromptEntityOptions pEntOpts = new PromptEntityOptions(strMsg); //取当前实体
            PromptSelectionResult pEntRes = ed.GetSelection(); //选取实体

            if (pEntRes.Status == PromptStatus.OK)
            {
                entIds = pEntRes.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }
        #endregion

        #region 获取限定类型的实体集
        /// <summary>
        /// 获得限定类型的实体集
        /// </summary>
        /// <param name="strMsg">提示字符串</param>
        /// <param name="strType">实体类型,如"DimAngular"</param>
        /// <param name="entIds">返回实体IDs</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectEntsByType(string strMsg, string strType, out ObjectId[] entIds)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor; //定义Interact
            // Group code 0 is the DXF entity type, so only objects whose type name matches strType
            // are selectable. Objects of other types caught in a window are not added to the set.
            TypedValue[] filList = { new TypedValue(0, strType) };
            SelectionFilter filter = new SelectionFilter(filList);
            PromptSelectionResult pEntRes = ed.GetSelection(filter); //选取实体           

            if (pEntRes.Status == PromptStatus.OK)
            {
                entIds = pEntRes.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }
        #endregion

        #region 获取指定编辑器限定类型的实体集
        /// <summary>
        /// 获取指定编辑器限定类型的实体集
        /// </summary>
        /// <param name="ed">编辑器</param>
        /// <param name="strMsg">提示字符串</param>
        /// <param name="strType">实体类型,如"DimAngular"</param>
        /// <param name="entIds">返回实体IDs</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectEntsByType(Editor ed, string strMsg, string strType, out ObjectId[] entIds)
        {

            // Same single type filter on group code 0, applied in the supplied editor.
            TypedValue[] filList = { new TypedValue(0, strType) };
            SelectionFilter filter = new SelectionFilter(filList);
            PromptSelectionResult pEntRes = ed.GetSelection(filter); //选取实体           

            if (pEntRes.Status == PromptStatus.OK)
            {
                entIds = pEntRes.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }
        #endregion

        #region 获得指定块名的块实体集
        /// <summary>
        /// 获得指定编辑器中的指定块名的实体集合
        /// </summary>
        /// <param name="ed">编辑器</param>
        /// <param name="strMsg">提示字符串</param>
        /// <param name="blockName">块名称</param>
        /// <param name="entIds">返回实体IDs</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectEntsByBlockName(Editor ed, string strMsg, string blockName, out ObjectId[] entIds)
        {
            // Group code 2 holds the name, which for block references is the block name. Only
            // references whose name matches blockName pass the filter.
            TypedValue[] filList = { new TypedValue(2, blockName) };
            SelectionFilter filter = new SelectionFilter(filList);
            PromptSelectionResult pEntRes = ed.GetSelection(filter); //选取实体           

            if (pEntRes.Status == PromptStatus.OK)
            {
                entIds = pEntRes.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }
        #endregion

        #region 获取多个类型实体
        #region 获取两个类型的实体
        /// <summary>
        /// 获取指定编辑器限定类型的实体集
        /// </summary>
        /// <param name="ed">编辑器</param>
        /// <param name="strMsg">提示字符串</param>
        /// <param name="strType">实体类型一,如"DimAngular"</param>
        /// <param name="strType1">实体类型二,如"DimAngular"</param>
        /// <param name="entIds">返回实体IDs</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectEntsByType(Editor ed, string strMsg, string strType, string strType1, out ObjectId[] entIds)
        {

            // The "<or" and "or>" operator entries bracket the conditions, so an entity matches if
            // its type is strType or strType1. Without them the list would be read as an AND, and
            // no entity has two types. For example, "LINE" and "CIRCLE" select lines and circles
            // together.
            TypedValue[] filList = { new TypedValue((int)DxfCode.Operator, "<or"),new TypedValue(0, strType),new TypedValue(0, strType1), new TypedValue((int)DxfCode.Operator, "or>") };
            SelectionFilter filter = new SelectionFilter(filList);
            PromptSelectionResult pEntRes = ed.GetSelection(filter); //选取实体           

            if (pEntRes.Status == PromptStatus.OK)
            {
                entIds = pEntRes.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }
        #endregion

        #region 获取三个类型的实体
        /// <summary>
        /// 获取指定编辑器限定类型的实体集
        /// </summary>
        /// <param name="ed">编辑器</param>
        /// <param name="strMsg">提示字符串</param>
        /// <param name="strType1">实体类型一,如"DimAngular"</param>
        /// <param name="strType2">实体类型二,如"DimAngular"</param>
        /// <param name="strType3">实体类型三,如"DimAngular"</param>
        /// <param name="entIds">返回实体IDs</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectEntsByType(Editor ed, string strMsg, string strType1, string strType2,
            string strType3, out ObjectId[] entIds)
        {

            // DxfCode.Start is group code 0, the same entity-type code written as a literal 0 in
            // the two-type overload. This is a three-way OR of entity types.
            TypedValue[] filList = { new TypedValue((int)DxfCode.Operator, "<or"), new TypedValue((int)DxfCode.Start, strType1),
             new TypedValue((int)DxfCode.Start, strType2), new TypedValue((int)DxfCode.Start, strType3) ,new TypedValue((int)DxfCode.Operator, "or>") };
            SelectionFilter filter = new SelectionFilter(filList);
            PromptSelectionResult pEntRes = ed.GetSelection(filter); //选取实体           

            if (pEntRes.Status == PromptStatus.OK)
            {
                entIds = pEntRes.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }
        #endregion
        #endregion

        #region 获取指定XData的实体集
        #region 文档编辑器中
        /// <summary>
        /// 获取指定AppName的实体集
        /// </summary>
        /// <param name="strMsg">提示字符串</param>
        /// <param name="appName">AppName名称</param>
        /// <param name="entIds">返回实体IDs</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectsByAppName(string strMsg, string appName, out ObjectId[] entIds)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor; //定义Interact
            // Group 1001 (ExtendedDataRegAppName) matches entities that carry XData registered
            // under appName. The test happens in the selection filter, not after each pick as in
            // SelectByXData.
            TypedValue[] filList = { new TypedValue((int)DxfCode.ExtendedDataRegAppName, appName) };
            SelectionFilter filter = new SelectionFilter(filList);
            PromptSelectionResult pEntRes = ed.GetSelection(filter); //选取实体           

            if (pEntRes.Status == PromptStatus.OK)
            {
                entIds = pEntRes.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }
        #endregion

        #region 基于指定编辑器中
        /// <summary>
        /// 获取指定编辑器指定AppName的实体集
        /// </summary>
        /// <param name="ed">编辑器</param>
        /// <param name="strMsg">提示字符串</param>
        /// <param name="appName">AppName名称</param>
        /// <param name="entIds">返回实体IDs</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectsByAppName(Editor ed, string strMsg, string appName, out ObjectId[] entIds)
        {
            TypedValue[] filList = { new TypedValue((int)DxfCode.ExtendedDataRegAppName, appName) };
            SelectionFilter filter = new SelectionFilter(filList);
            // Unlike the filter-only calls, these options give the selection prompt a custom text.
            PromptSelectionOptions options = new PromptSelectionOptions();
            // MessageForAdding is the text shown while objects are being added, so the user sees
            // strMsg during selection.
            options.MessageForAdding = strMsg;
            PromptSelectionResult pEntRes = ed.GetSelection(options, filter); //选取实体           

            if (pEntRes.Status == PromptStatus.OK)
            {
                entIds = pEntRes.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }
        }
        #endregion
        #endregion
        #region 结合选择实体的类型以及AppName获取实体集
        /// <summary>
        /// 获取指定编辑器限定类型或者AppName的实体集
        /// </summary>
        /// <param name="ed">编辑器</param>
        /// <param name="strMsg">提示字符串</param>
        /// <param name="strType1">实体类型一,如"DimAngular"</param>
        /// <param name="strType2">实体类型二,如"DimAngular"</param>       
        /// <param name="appName">AppName名称</param>
        /// <param name="entIds">返回实体IDs</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectsByTypeOrAppName(Editor ed, string strMsg, string strType1, string strType2,
            string appName, out ObjectId[] entIds)
        {

            // The OR mixes two kinds of test. An entity is taken when its type is strType1 or
            // strType2, or when it has XData for appName whatever its type. For example, "LINE",
            // "ARC" and an app name select every line and arc plus any other entity carrying that
            // app's XData.
            TypedValue[] filList = { new TypedValue((int)DxfCode.Operator, "<or"), new TypedValue((int)DxfCode.Start, strType1),
             new TypedValue((int)DxfCode.Start, strType2), new TypedValue((int)DxfCode.ExtendedDataRegAppName, appName),
             new TypedValue((int)DxfCode.Operator, "or>")  };
            SelectionFilter filter = new SelectionFilter(filList);

            PromptSelectionOptions options = new PromptSelectionOptions();
            options.MessageForAdding = strMsg;
            PromptSelectionResult pEntRes = ed.GetSelection(options, filter); //选取实体           

            if (pEntRes.Status == PromptStatus.OK)
            {
                entIds = pEntRes.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }

        }
        #endregion


        #region  结合选择类型以及两个AppName获取实体集
        /// <summary>
        /// 获取指定编辑器限定类型或者AppName的实体集
        /// </summary>
        /// <param name="ed">编辑器</param>
        /// <param name="strMsg">提示字符串</param>
        /// <param name="strType1">实体类型一,如"DimAngular"</param>
        /// <param name="strType2">实体类型二,如"DimAngular"</param>       
        /// <param name="appName1">AppName名称</param>
        /// <param name="appName2">AppName名称</param>
        /// <param name="entIds">返回实体IDs</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectsByTypeOrAppName(Editor ed, string strMsg, string strType1, string strType2,
            string appName1, string appName2, out ObjectId[] entIds)
        {

            // Same OR grouping with a second 1001 entry, so meeting any one of the four conditions
            // is enough.
            TypedValue[] filList = { new TypedValue((int)DxfCode.Operator, "<or"), new TypedValue((int)DxfCode.Start, strType1),
             new TypedValue((int)DxfCode.Start, strType2), new TypedValue((int)DxfCode.ExtendedDataRegAppName, appName1),
            new TypedValue((int)DxfCode.ExtendedDataRegAppName, appName2),
             new TypedValue((int)DxfCode.Operator, "or>")  };
            SelectionFilter filter = new SelectionFilter(filList);

            PromptSelectionOptions options = new PromptSelectionOptions();
            options.MessageForAdding = strMsg;
            PromptSelectionResult pEntRes = ed.GetSelection(options, filter); //选取实体           

            if (pEntRes.Status == PromptStatus.OK)
            {
                entIds = pEntRes.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }

        }
        #endregion
        #region  结合两个AppName获取实体集
        /// <summary>
        /// 获取指定编辑器指定AppName的实体集
        /// </summary>
        /// <param name="ed">编辑器</param>
        /// <param name="strMsg">提示字符串</param>      
        /// <param name="appName1">AppName名称</param>
        /// <param name="appName2">AppName名称</param>
        /// <param name="entIds">返回实体IDs</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectsByAppName(Editor ed, string strMsg,
            string appName1, string appName2, out ObjectId[] entIds)
        {

            // Both 1001 entries sit inside the OR pair, so an entity qualifies with XData under
            // either app name.
            TypedValue[] filList = { new TypedValue((int)DxfCode.Operator, "<or"),
                                        new TypedValue((int)DxfCode.ExtendedDataRegAppName, appName1),
                                    new TypedValue((int)DxfCode.ExtendedDataRegAppName, appName2),
                                    new TypedValue((int)DxfCode.Operator, "or>")  };
            SelectionFilter filter = new SelectionFilter(filList);

            PromptSelectionOptions options = new PromptSelectionOptions();
            options.MessageForAdding = strMsg;
            PromptSelectionResult pEntRes = ed.GetSelection(options, filter); //选取实体           

            if (pEntRes.Status == PromptStatus.OK)
            {
                entIds = pEntRes.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }

        }
        #endregion
        #region  结合三个AppName获取实体集
        /// <summary>
        /// 获取指定编辑器指定AppName的实体集
        /// </summary>
        /// <param name="ed">编辑器</param>
        /// <param name="strMsg">提示字符串</param>      
        /// <param name="appName1">AppName名称</param>
        /// <param name="appName2">AppName名称</param>
        /// <param name="appName3">AppName名称</param>
        /// <param name="entIds">返回实体IDs</param>
        /// <returns>获取状态(正常-true,非正常-false)</returns>
        public static bool SelectsByAppName(Editor ed, string strMsg,
            string appName1, string appName2, string appName3, out ObjectId[] entIds)
        {

            // Three 1001 entries inside the OR pair: XData under any one of the three app names is
            // enough.
            TypedValue[] filList = { new TypedValue((int)DxfCode.Operator, "<or"),
                                        new TypedValue((int)DxfCode.ExtendedDataRegAppName, appName1),
                                    new TypedValue((int)DxfCode.ExtendedDataRegAppName, appName2),
                                    new TypedValue((int)DxfCode.ExtendedDataRegAppName, appName3),
                                    new TypedValue((int)DxfCode.Operator, "or>")  };
            SelectionFilter filter = new SelectionFilter(filList);

            PromptSelectionOptions options = new PromptSelectionOptions();
            options.MessageForAdding = strMsg;
            PromptSelectionResult pEntRes = ed.GetSelection(options, filter); //选取实体           

            if (pEntRes.Status == PromptStatus.OK)
            {
                entIds = pEntRes.Value.GetObjectIds();
                return true;
            }
            else
            {
                entIds = null;
                return false;
            }

        }
        #endregion
        #region 通过选择实体获取图块的属性文字和普通的文字信息
        /// <summary>
        /// 获取选择实体的信息
        /// </summary>        
        public static string SelectText()
        {
            // Returns the text the user points at. That is the string of a single-line text or of
            // a directly picked attribute, the Contents of a multiline text, or the text of the
            // block attribute whose extents contain the pick point. It returns null only when the
            // prompt ends without a pick and otherwise keeps asking.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;

            // The lock is taken before prompting and is released when this call returns; it stays
            // held through every recursive retry made from inside it.
            using (DocumentLock docLock = doc.LockDocument())
            {

                ObjectId entId; Point3d pt; 
                // These four types are the allowed pick classes. Because matching is exact, each
                // must be listed, so AttributeReference is added even though it derives from
                // DBText.
                List<System.Type> lstType = new List<Type>();
                lstType.Add(typeof(BlockReference));
                lstType.Add(typeof(DBText));
                lstType.Add(typeof(MText));
                lstType.Add(typeof(AttributeReference));
                // The overload that also returns the pick point is used because a block reference
                // alone does not say which attribute was meant. pt locates it.
                if (SelectEntByType(doc.Editor, "\n请选择单行文字、多行文字或属性文字", lstType, out entId, out pt))
                {
                    // The transaction only opens objects for reading and is disposed without
                    // Commit. That aborts it and leaves the drawing unchanged.
                    using (Transaction trans = doc.TransactionManager.StartTransaction())
                    {
                        Entity ent = trans.GetObject(entId, OpenMode.ForRead) as Entity;
                        // An AttributeReference is a DBText, so a directly picked attribute also
                        // returns here through TextString. MText.Contents is the raw contents,
                        // including any inline formatting codes.
                        if (ent is DBText) return (ent as DBText).TextString;
                        else if (ent is MText) return (ent as MText).Contents;
                        else if (ent is BlockReference)
                        {
                            BlockReference br = ent as BlockReference;
                            // CADAtt.GetAttDic supplies the block's AttributeReference objects
                            // keyed by string. Only these are searched for the picked text.
                            Dictionary<string, AttributeReference> dicAttDef = CADAtt.GetAttDic(trans, br);

                            // Keys are visited in dictionary enumeration order. When two non-empty
                            // attributes both contain the pick point, the first one enumerated is
                            // returned.
                            foreach (string key in dicAttDef.Keys)
                            {
                                // Attributes with empty text are skipped, so an empty attribute
                                // under the cursor never hides a filled one.
                                if (!(dicAttDef[key] as DBText).TextString.Equals(string.Empty))
                                {
                                    Point3d ptMin; Point3d ptMax;
                                    // GetMinMaxPt fills two corner points for the attribute. These
                                    // corners and the pick point are then passed to
                                    // CADDwg.IsPtInPL.
                                    CADEntEdit.GetMinMaxPt(dicAttDef[key] as Entity, out ptMin, out ptMax);
                                    // The box test decides the hit. For corners (0,0,0) and
                                    // (20,3,0), a pick at (5,1,0) lies inside the box they span,
                                    // and that attribute's text is returned.
                                    if (CADDwg.IsPtInPL(pt, ptMin, ptMax)) return (dicAttDef[key] as DBText).TextString;

                                }
                            }
                        }
                    }

                    // Reached when the picked block has no non-empty attribute at the pick point.
                    // The transaction is already disposed, and the recursive call prompts again,
                    // adding one call frame per miss until the user picks text or cancels.
                    return SelectText();
                }
            
                // null is returned only for a cancelled or failed prompt. An empty string can
                // still come back from a text entity that holds no text.
                return null;
            }
        }
        #endregion
    }
}
