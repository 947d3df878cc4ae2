/*
 * Turns a double-click on a single drawing entity into a call to Ope with the transaction, the
 * entity, the matching app name and its xdata string. ed_SelectionAdded remembers the id when
 * exactly one object is added. beginDoubleClick takes a one-object pickfirst selection, or that
 * remembered id when there is none, and calls ShowDialog. ShowDialog reads the object in a
 * transaction, looks for xdata under the names in lstAppName, and checks the attribute block and a
 * bounding box padded by 0.5. It then calls Ope and arms m_DbClick, so vetoCommand cancels the
 * next built-in edit command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using AcadInter = Autodesk.AutoCAD.Interop;
using System.Windows;


namespace PELRADOR.Common.CAD
{
    /// <summary>
    /// 双击实体打开对应程序
    /// </summary>
    public class CADDoubleChick
    {
        /// <summary>
        /// Armed when a double-click has been handled, or when a remembered non-attribute entity
        /// with xdata is hit; vetoCommand clears it after cancelling one command.
        /// </summary>
        private bool m_DbClick = false;
        private DelegateSetDoubleChick Ope;
        private List<string> lstAppName;
        /// <summary>
        /// 双击偏移防止选择不到实体
        /// </summary>
        private double dist = 0.5;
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
        /// 如果选择实体都不是直接选中的数据ID
        /// </summary>
        private ObjectId objSelId;
        public CADDoubleChick()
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
                // Additions of zero or several objects leave objSelId unchanged; only a single
                // added object replaces it.
                bool isSele = (e.AddedObjects.Count) == 1;

                if (isSele)
                {
                    SelectedObject obj = e.AddedObjects[0];
                    objSelId = obj.ObjectId;
                }
            }
            catch { }
        }       
        /// <summary>
        /// 开始双击
        /// </summary>
        /// <param name="PickPoint"></param>
        private void beginDoubleClick(object PickPoint)
        {
            try
            {
                PromptSelectionResult psrRsl = ed.SelectImplied();
                // Error means there is no pickfirst selection, so the id remembered from
                // SelectionAdded is used with isSeled true.
                if (psrRsl.Status == PromptStatus.Error)
                {
                   //选中一个块属性也为空；
                    if (objSelId != ObjectId.Null)
                    {
                        ShowDialog(objSelId, PickPoint, true);
                        // Reset to ObjectId.Null so the remembered id is used at most once.
                        objSelId = ObjectId.Null;
                        return;
                    }                    
                }
                else 
                {
                    SelectionSet ssessionSet = psrRsl.Value;
                    // A pickfirst set of two or more objects is ignored and falls through to
                    // disarm m_DbClick.
                    if (ssessionSet.GetObjectIds().Length == 1)
                    {
                        ObjectId sId = ssessionSet.GetObjectIds()[0];
                        ShowDialog(sId, PickPoint,false);
                        return;
                    }
                }               
                // Reached only when ShowDialog was not called, so no following edit command is
                // vetoed.
                m_DbClick = false;
            }
            catch { m_DbClick = false; }
        }

        /// <summary>
        /// 如果带有双击指定的扩展数据则运行
        /// </summary>
        /// <param name="oId"></param>
        /// <param name="ptPick"></param>
        private void ShowDialog(ObjectId oId, object ptPick, bool isSeled)
        {
            try
            {
                // No document lock is taken here; the object is opened ForRead.
                using (Transaction trans = doc.TransactionManager.StartTransaction())
                {

                    string appStr = "";
                    DBObject dbObj = trans.GetObject(oId, OpenMode.ForRead);
                    //得到扩展信息
                    string strXData = "";
                    bool isCanForm = false;
                    // appStr and strXData passed to Ope are those of the first name whose xdata
                    // was found; if none matched, isCanForm stays false and they are not used.
                    foreach (string s in lstAppName)
                    {
                        isCanForm = CADXData.TryGetXData(dbObj, s, out strXData);
                        appStr = s;
                        if (isCanForm) break;
                    }
                    //如果存在扩展数据
                    if (isCanForm)
                    {
                        //如果是TRUE 说明获取到了，即用户选中实体为【本系统使用的实体】
                        AcadInter.Common.AcadEntity ent = (dbObj.AcadObject as AcadInter.Common.AcadEntity);

                        //是否是属性块
                        bool isAttBlock = IsAttBlock(ent);
                        // Returning here disposes the transaction without Commit, so it is
                        // aborted; m_DbClick is still armed, so the next edit command is vetoed.
                        if (isSeled && !isAttBlock)
                        {
                            m_DbClick = true;
                            return;
                        }


                        #region 得到新对象
                        object minPt = null;
                        object maxPt = null;
                        // Example with dist 0.5 and a box of (0,0)-(10,0): a pick at (4,0.3)
                        // passes because -0.5 < 4 < 10.5 and -0.5 < 0.3 < 0.5, while (4,0.6) fails
                        // on Y; Z is not compared.
                        ent.GetBoundingBox(out minPt, out maxPt);
                        double[] ptMinArr = (minPt as double[]);
                        double[] ptMaxArr = (maxPt as double[]);
                        #endregion
                        //比较双击点是否在指定的区间
                        double[] ptSelArr = ptPick as double[];

                        // 防止实体边框矩形为一条直线时，无法检察到点击！
                        if (ptSelArr[0] > ptMinArr[0] - dist 
                            && ptSelArr[0] < ptMaxArr[0] + dist 
                            && ptSelArr[1] > ptMinArr[1] - dist   
                            && ptSelArr[1] < ptMaxArr[1] + dist)
                        {
                            //调用事件 ---- 传递事务，数据，实体
                            //委托泛型外部传递[调用外面的方法]
                                                 
                            Ope.Invoke(trans, dbObj as Entity, appStr, strXData);

                            //============//
                            m_DbClick = true;
                            SetPickfirstSet(dbObj as Entity);
                        }
                    }                         
                    // Committed whether or not Ope ran, keeping any changes Ope made through this
                    // transaction.
                    trans.Commit();
                }
            }
            catch { }
        }


        #region 属性块
        /// <summary>
        /// 是否是属性块
        /// </summary>
        /// <param name="ent"></param>
        /// <returns></returns>
        private bool IsAttBlock(AcadInter.Common.AcadEntity ent)
        {
            // True only for a block reference with at least one attribute.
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
                // The command name is read only while the flag is armed; the flag is cleared just
                // for the five listed commands, so exactly one of them is cancelled.
                if (m_DbClick)
                {
                    string cmd = e.GlobalCommandName.ToLower();//全局命令名称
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
            ObjectIdCollection acObjIdColl = new ObjectIdCollection();
            acObjIdColl.Add(ent.ObjectId);
            // Set first the selection to null, then to the current selection set.
            ed.SetImpliedSelection(new ObjectId[0]);
            // The array is sized from the collection's Count (1 here) before copying, and is then
            // set as the whole pickfirst set.
            ObjectId[] objEnts = new ObjectId[acObjIdColl.Count];
            acObjIdColl.CopyTo(objEnts, 0);
            ed.SetImpliedSelection(objEnts);
        }


    }
}
