/*
 * Lets a caller preview drawing through a callback while the user drags from a fixed base point,
 * and returns the picked end point. Jig builds a JigDelegatePublicAddDel, copies the rotate flag
 * onto it, and hands off to ToJig. ToJig loads the transaction, prompt, callback and points into
 * the jig, then runs Editor.Drag in a loop. An R keyword in the enabled mode restarts the drag
 * instead of ending it. Any other result ends the loop, and only an OK status writes the picked
 * point back to ptTo.
 */
using System;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Colors;

namespace PELRADOR.Common.CAD
{
    /// <summary>
    /// CAD动态Jig
    /// </summary>
    public class CADJigDelegatePublicAddDel
    {
        /// <summary>
        /// 通用CAD JIG函数，同函参数太多，建议使用下一个重载.用于所有类型CAD Entity的动态绘制
        /// </summary>
        /// <param name="ed">当前CAD 编辑工具Editor</param>
        /// <param name="tr">当前的事务处理对象Tr</param>
        /// <param name="promp">用于绘制指引提示信息</param>
        /// <param name="op">图元绘制的委托，包含了当前的Tr,Draw,BasePoint,Point</param>
        /// <param name="ptBase">绘制的基点</param>
        /// <param name="ptTo">绘制的终点</param>
        /// <param name="isAddR">是否要加上旋转操作，如果设置是,当用户输入R 的时候,isR 会被设置成true</param>
        /// <param name="isAddDel">是否要加上删除操作</param>
        /// <param name="isR">用户是否输入了旋转操作</param>
        public static bool Jig(Editor ed, Transaction tr, string promp, DelegateJigPublicAddDel op, Point3d ptBase, ref Point3d ptTo, bool isAddR, bool isAddDel, ref bool isR)
        {
            JigDelegatePublicAddDel jig = new JigDelegatePublicAddDel();
            jig.isAddR = isAddR;
            return ToJig(jig, ed, tr, promp, op, ptBase, ref ptTo, isAddR, isAddDel, ref isR);

        }

        /// <summary>
        /// 添加JIG处理动作并执行
        /// </summary>
        private static bool ToJig(JigDelegatePublicAddDel jig, Editor ed, Transaction tr, string promp, DelegateJigPublicAddDel op, Point3d ptBase, ref Point3d ptTo, bool isAddR, bool isAddDel, ref bool isR)
        {
            // ptBase_old keeps the fixed anchor, because the jig's Sampler overwrites ptBase with
            // the previously sampled cursor point on every sample.
            jig.tr = tr;
            jig.promp = promp;
            jig.op = op;
            jig.ptTo = ptTo;
            jig.ptBase = ptBase;
            jig.ptBase_old = ptBase;
            PromptResult dr;
            while (true)
            {
                // Before each drag, ptTo takes the current ptBase value (the anchor on the first
                // pass, the last sampled point after a restart) and ptBase goes back to the
                // anchor.
                jig.ptTo = jig.ptBase;
                jig.ptBase = jig.ptBase_old;
                dr = ed.Drag(jig);

                // With rotation enabled, only the R keyword sets isR and loops. With rotation off
                // and deletion on, R prints a message and loops. Every other result reaches the
                // break.
                if (isAddR)
                {
                    if (dr.Status == PromptStatus.Keyword)
                        if (dr.StringResult.Equals("R"))
                        {
                            isR = true;
                            continue;
                        }
                }
                else
                {
                    if (isAddDel)
                        if (dr.Status == PromptStatus.Keyword)
                            if (dr.StringResult.Equals("R"))
                            {
                                ed.WriteMessage("处理删除选中的对象");
                                continue;
                            }
                }
                break;
            }
            // Cancel, a keyword that was not looped on, or any other non-OK status returns false
            // and leaves the caller's ptTo untouched.
            if (dr.Status != PromptStatus.OK)
                return false;
            else
            {
                ptTo = jig.ptTo;
                return true;
            }
        }

    }

}
