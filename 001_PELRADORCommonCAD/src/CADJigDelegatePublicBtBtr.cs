/*
 * Runs a point-dragging jig whose preview callback also receives the block table and a block table
 * record, so the callback can look up or use block definitions while drawing. Two entry points
 * exist. The longer Jig overload supports an R keyword that marks rotation and restarts the drag.
 * The shorter one drags exactly once. Both fill a JigDelegatePublicBtBtr with the transaction,
 * tables, prompt, callback and points, call Editor.Drag, and copy the sampled end point into ptTo
 * only when the drag ends with OK.
 */
using System;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.GraphicsInterface;

namespace PELRADOR.Common.CAD
{
    /// <summary>
    /// CAD动态Jig
    /// </summary>
    public class CADJigDelegatePublicBtBtr
    {
        /// <summary>
        /// CAD JIG，同函参数太多，建议使用下一个重载.
        /// </summary>
        /// <param name="ed">当前CAD 编辑工具Editor</param>
        /// <param name="tr">当前的事务处理对象Tr</param>
        /// <param name="promp">用于绘制指引的提示文本</param>
        /// <param name="op">图元绘制的委托，包含了当前的Tr,BlockTable,BlockTableRecord,Draw,BasePoint,Point</param>
        /// <param name="ptBase">绘制的基点</param>
        /// <param name="ptTo">绘制的终点</param>
        /// <param name="isAddR">是否添加旋转操作，如果设置是,当用户输入R 的时候,isR 会被设置成true</param>
        /// <param name="isR">用户是否输入旋转</param>
        public static bool Jig(Editor ed, Transaction tr, BlockTable bt, BlockTableRecord btr, string promp, DelegateJigPublicBtBtr op, Point3d ptBase, ref Point3d ptTo, bool isAddR, ref bool isR)
        {
            // isAddR must be set on the jig before dragging, because the jig's Sampler reads it to
            // offer either the R rotate keyword or the Undo keyword.
            JigDelegatePublicBtBtr jig = new JigDelegatePublicBtBtr();
            jig.isAddR = isAddR;
            return ToJig(jig, ed, tr, bt, btr, promp, op, ptBase, ref ptTo, isAddR, ref isR);

        }

        /// <summary>
        /// 添加JIG处理动作并执行
        /// </summary>
        private static bool ToJig(JigDelegatePublicBtBtr jig, Editor ed, Transaction tr, BlockTable bt, BlockTableRecord btr, string promp, DelegateJigPublicBtBtr op, Point3d ptBase, ref Point3d ptTo, bool isAddR, ref bool isR)
        {
            // ptBase_old holds the fixed anchor; the jig's Sampler replaces ptBase with the
            // previously sampled point on every sample.
            jig.tr = tr;
            jig.bt = bt;
            jig.btr = btr;
            jig.promp = promp;
            jig.op = op;
            jig.ptTo = ptTo;
            jig.ptBase = ptBase;
            jig.ptBase_old = ptBase;
            PromptResult dr;
            while (true)
            {
                // ptTo takes the last ptBase value and ptBase returns to the anchor, so a drag
                // restarted after R begins again from the base point.
                jig.ptTo = jig.ptBase;
                jig.ptBase = jig.ptBase_old;
                dr = ed.Drag(jig);
                // The loop continues only when rotation is enabled, the drag ended on a keyword,
                // and that keyword is R. Any other combination, including OK and Cancel, exits.
                if (!isAddR)
                    break;
                if (dr.Status != PromptStatus.Keyword)
                    break;
                if (!dr.StringResult.Equals("R"))
                    break;
                // isR is only ever set to true here and is never cleared, so the caller should
                // reset it before calling.
                isR = true;
            }

            // A non-OK status returns false without changing ptTo. OK copies the last sampled
            // point out.
            if (dr.Status != PromptStatus.OK)
                return false;
            else
            {
                ptTo = jig.ptTo;
                return true;
            }
        }

        /// <summary>
        /// CAD JIG
        /// </summary>
        /// <param name="ed">当前CAD 编辑工具Editor</param>
        /// <param name="tr">当前的事务处理对象Tr</param>
        /// <param name="promp">用于绘制指引的提示文本</param>
        /// <param name="op">图元绘制的委托，包含了当前的Tr,BlockTable,BlockTableRecord,Draw,BasePoint,Point</param>
        /// <param name="ptBase">绘制的基点</param>
        /// <param name="ptTo">绘制的终点</param>
        public static bool Jig(Editor ed, Transaction tr, BlockTable bt, BlockTableRecord btr, string promp, DelegateJigPublicBtBtr op, Point3d ptBase, ref Point3d ptTo)
        {
            // isAddR keeps its default of false here, so the jig offers only the Undo keyword, and
            // a keyword result ends the drag with a false return.
            JigDelegatePublicBtBtr jig = new JigDelegatePublicBtBtr();
            jig.tr = tr;
            jig.bt = bt;
            jig.btr = btr;
            jig.promp = promp;
            jig.op = op;
            jig.ptBase = ptBase;
            jig.ptTo = ptTo;
            jig.ptBase_old = ptBase;
            // A single drag with no keyword loop; the result depends only on whether the status is
            // OK.
            PromptResult dr = ed.Drag(jig);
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
