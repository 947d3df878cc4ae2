/*
 * Turns a double-click on a drawing entity into a call to the Ope delegate, then stops the
 * built-in edit command that would follow. ed_SelectionAdded remembers picked ids when
 * GetIsCanShowFrm accepts them. beginDoubleClick takes the pickfirst selection, or those
 * remembered ids when there is none, and hands them to ShowDialog. ShowDialog locks the document
 * and opens each object in one transaction. For the first entity that has xdata under a name in
 * lstAppName and passes IsToOpe, it calls Ope with the transaction, the RegAppTable and the
 * entity. It then sets m_DbClick, which vetoCommand reads and clears.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using AcadInter = Autodesk.AutoCAD.Interop;
using System.Windows;

namespace PELRADOR.Common.CAD
{
    public class CADDouChick
    {
        public static AcadInter.AcadApplication cadApp;

        /// <summary>
        /// Armed after a handled double-click, or when a remembered pick is not an attribute block,
        /// so vetoCommand cancels exactly one following edit command; beginDoubleClick disarms it
        /// when nothing was shown.
        /// </summary>
        private bool m_DbClick = false;
        private DelegateSetDouChick Ope;
        private List<string> lstAppName;

        /// <summary>
        /// 当前文档
        /// </summary>
        private Document doc = null;
        /// <summary>
        /// 编辑器对象
        /// </summary>
        private Editor ed = null;
        /// <summary>
        /// CAD接口文档类
        /// </summary>
        private AcadInter.AcadDocument acaddoc = null;
        /// <summary>
        /// Filled by ed_SelectionAdded and read by beginDoubleClick only when no pickfirst
        /// selection exists; set back to null once used so the same ids are not replayed.
        /// </summary>
        private ObjectId[] objSelIds = null;
        /// <summary>
        /// 是否选中实体
        /// </summary>
        private bool isSelEnts = false;

        /// <summary>
        /// 双击偏移防止选择不到实体
        /// </summary>
        private double dist;

        /// <summary>
        /// Consulted only when isSelEnts is true and more than one object is selected; its answer
        /// decides whether such a multi-selection may go on to ShowDialog.
        /// </summary>
        private DelegateGetIsCanShowFrm OpeIsCanShowFrm;

        
        public CADDouChick() { }
        
        /// <param name="isSelEnts"></param>
        /// <param name="OpeIsCanShowFrm"></param>
        public CADDouChick(bool isSelEnts, DelegateGetIsCanShowFrm OpeIsCanShowFrm)
            {
            this.isSelEnts = isSelEnts;
            this.OpeIsCanShowFrm = OpeIsCanShowFrm;
            }

        private static Dictionary<AcadInter.AcadDocument, bool> dicIsEventDoc = 
            new Dictionary<AcadInter.AcadDocument, bool>();


        #region MyRegion

        /// <summary>
        /// Refreshes doc and ed so later handlers act on the document that just became current.
        /// </summary>
        private void DocumentManager_DocumentBecameCurrent(object sender, DocumentCollectionEventArgs e)
            {
            EventsDocOpenActive();
            }

        private void cadApp_EndOpen(string FileName)
            {
            }

        /// <summary>
        /// 用户点击选择实体事件回调； 回调参数：e 已添加选择集内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ed_SelectionAdded(object sender, SelectionAddedEventArgs e)
            {
            try
                {
                bool isCanShowFrm = GetIsCanShowFrm(e.AddedObjects);
                if (isCanShowFrm)
                    {
                    // An empty addition leaves objSelIds as it was, so an earlier accepted pick
                    // stays available to the next double-click.
                    if (e.AddedObjects.GetObjectIds().Length > 0)
                        {
                        objSelIds = e.AddedObjects.GetObjectIds();
                        }
                    }
             }
            catch { }
            }

        private bool GetIsCanShowFrm(SelectionSet res)
            {
            bool isCan = false;
            // Example: 1 object gives true whatever isSelEnts is; 3 objects with isSelEnts false
            // give false; 3 objects with isSelEnts true give the delegate's answer; 0 objects give
            // false.
            if (res.Count == 1)
                {
                isCan = true;
                }
            else if (isSelEnts && res.Count > 1)
                {
                isCan = OpeIsCanShowFrm(res.GetObjectIds());
                }
            return isCan;
            }
        /// <summary>
        /// 开始双击
        /// </summary>
        /// <param name="PickPoint"></param>
        private void beginDoubleClick(object PickPoint)
        {
            
            try
            {
                //===========支持复选的多选===========//
                PromptSelectionResult psrRsl = ed.SelectImplied();
                // SelectImplied reports Error when there is no pickfirst selection, so the ids
                // remembered by ed_SelectionAdded are used instead, marked isSeled true.
                if (psrRsl.Status == PromptStatus.Error)
                {
                    if (objSelIds != null && objSelIds.Length != 0)
                    {
                        ShowDialog(objSelIds, PickPoint,true);
                        // Cleared after one use so a later double-click with an empty pickfirst
                        // set does not reopen the same objects.
                        objSelIds = null;
                        return;
                    }
                }
                else
                {
                    bool isCanShowFrm = GetIsCanShowFrm(psrRsl.Value);
                    if (isCanShowFrm)
                    {
                        ShowDialog(psrRsl.Value.GetObjectIds(), PickPoint,false);
                        return;
                    }
                }
                // Reached only when nothing was passed to ShowDialog, so the next edit command is
                // not vetoed.
                m_DbClick = false;
            }
            catch { m_DbClick = false; }
        }
        /// <summary>
        /// 如果带有双击指定的扩展数据则运行
        /// </summary>
        /// <param name="objSelIds"></param>
        /// <param name="ptPick"></param>
        private void ShowDialog(ObjectId[] objSelIds, object ptPick,bool isSeled)
        {
            try
            {
                // The RegAppTable is opened ForWrite below, which needs the document locked when
                // running outside a command.
                DocumentLock lk = doc.LockDocument();
                using (lk)
                {
                    using (Transaction trans = doc.TransactionManager.StartTransaction())
                    {
                        RegAppTable rat = trans.GetObject
                          (doc.Database.RegAppTableId, OpenMode.ForWrite) as RegAppTable;
                        // The loop breaks after the first object that has matching xdata and
                        // passes IsToOpe, so Ope runs at most once per double-click.
                        foreach (ObjectId oId in objSelIds)
                        {

                            DBObject dbObj = trans.GetObject(oId, OpenMode.ForRead);
                            //得到扩展信息
                            string appStr = "";
                            string strXData = "";
                            bool isCanForm = GetIsAppName(dbObj, appStr, strXData);

                            //如果存在扩展数据
                            if (isCanForm)
                            {
                                if (IsToOpe(dbObj, isSeled, ptPick))
                                    {
                                    //调用事件 ---- 传递事务，数据，实体
                                    //委托泛型外部传递[调用外面的方法]
                                    Ope.Invoke(trans, rat, dbObj as Entity);

                                    //============//
                                    m_DbClick = true;
                                    // Makes the handled entity the only pickfirst object, so it
                                    // stays selected after the dialog.
                                    SetPickfirstSet(dbObj as Entity);
                                    
                                    //============//
                                    break;
                                    }
                            }
                        }
                        // Committed whether or not any object matched, so changes Ope made through
                        // the transaction are kept.
                        trans.Commit();
                    }
                }

            }
            catch { }
        }

        private bool IsToOpe(DBObject dbObj,bool isSeled, object ptPick)
            {
            #region 得到新对象
            // The COM entity is used because the bounding box and attribute queries below come
            // from the Interop API.
            AcadInter.Common.AcadEntity ent = (dbObj.AcadObject as AcadInter.Common.AcadEntity);
            //是否是属性块
            bool isAttBlock = IsAttBlock(ent);
            // For ids remembered from SelectionAdded, only attribute blocks go on to the point
            // test; any other entity still arms the veto but gets no Ope call.
            if (isSeled && !isAttBlock)
                {
                m_DbClick = true;
                return false;
                }

            object minPt = null;
            object maxPt = null;
            // The corners come back as boxed double arrays; only X (index 0) and Y (index 1) are
            // compared, so Z is ignored.
            ent.GetBoundingBox(out minPt, out maxPt);
            double[] ptMinArr = (minPt as double[]);
            double[] ptMaxArr = (maxPt as double[]);

            #endregion
            //比较双击点是否在指定的区间
            double[] ptSelArr = ptPick as double[];

            // 防止实体边框矩形为一条直线时，无法检察到点击！
            if ((ptSelArr[0] > ptMinArr[0] - dist
                && ptSelArr[0] < ptMaxArr[0] + dist)
                && (ptSelArr[1] > ptMinArr[1] - dist
                && ptSelArr[1] < ptMaxArr[1] + dist))
                {
                // The box is widened by dist on every side so that a flat box is still hittable.
                // Example: box (0,0)-(10,0) with dist 0.5 accepts a pick at (4,0.2) because -0.5 <
                // 0.2 < 0.5.
                return true;
                }
           return false;
            }

        /// <summary>
        /// Tries each name in lstAppName in order and stops at the first one whose xdata
        /// TryGetXData finds; returns false if the list is empty or no name matches.
        /// </summary>
        private bool GetIsAppName(DBObject dbObj, string appNameUse, string strXData)
            {
            appNameUse = null;
            strXData = null;
            bool isCanForm = false;
            foreach (string s in lstAppName)
                {
                isCanForm = CADXData.TryGetXData(dbObj, s, out strXData);
                appNameUse = s;
                if (isCanForm) break;
                }
            return isCanForm;
            }


        #region 属性块
        /// <summary>
        /// 是否是属性块
        /// </summary>
        /// <param name="ent"></param>
        /// <returns></returns>
        private bool IsAttBlock(AcadInter.Common.AcadEntity ent)
        {
            // True only for a block reference with at least one attribute; any other entity gives
            // false.
            if (ent is AcadInter.Common.AcadBlockReference)
            {
                AcadInter.Common.AcadBlockReference block
                    = ent as AcadInter.Common.AcadBlockReference;
                object[] atts = block.GetAttributes() as object[];
                if (atts.Length > 0) return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// 截取双击时的命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vetoCommand(object sender, DocumentLockModeChangedEventArgs e)
        {
            try
            {
                // Lowercased so the matches below ignore the case of the global command name.
                string cmd = e.GlobalCommandName.ToLower();//全局命令名称
                // Only one command is vetoed per handled double-click because the flag is cleared
                // inside the matching case; any other command passes and leaves the flag set.
                if (m_DbClick)
                {
                    //  当前锁定状态相关联的内部命令的名称。  //属性查看 属性编辑 编辑属性  编辑文本
                    switch (cmd)
                    {
                        case "properties":
                        case "bedit":
                        case "eattedit":
                        case "ddedit":
                        case "pedit"://多段线编辑
                            m_DbClick = false;
                            //属性编辑命令执行一次完成，在执行前中断
                            e.Veto();
                            break;
                    }
                }
            }
            catch
            {

            }

        }


        /// <summary>
        /// 设置实体为预选集
        /// </summary>
        /// <param name="ent"></param>
        private void SetPickfirstSet(Entity ent)
        {
            // Replaces the whole pickfirst set with the single entity.
            ed.SetImpliedSelection(new ObjectId[] { ent.ObjectId});
        }


        #endregion

        #region 窗体关闭后，如果文档重新显示，重新注册事件
        private void EventsDocOpenActive()
            {
            ResetDocAndTransObj();
            }

        /// <summary>
        /// 重置当前文档和编辑器对象
        /// </summary>
        private void ResetDocAndTransObj()
            {
            // Both fields are read from the active document at that moment, so they follow
            // whichever drawing was current when the event fired.
            doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            ed = doc.Editor;
            }

          
        #endregion


    }
}
