/*
 * Drags a set of entities with the cursor and lets a caller-supplied delegate reshape them for
 * each new point. Jig stores the entities, prompt, delegate and extra objects on a new instance
 * and hands it to Editor.Drag. Drag repeatedly calls Sampler to read the cursor and, when the
 * point has changed, WorldDraw to update and draw every entity. The last sampled point comes back
 * through ptTo.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.GraphicsInterface;

namespace PELRADOR.Common.CAD
{
    /// <summary>
    /// CAD动态Jig，拖动时由委托按光标点更新一组实体
    /// </summary>
    public class CADJigDelegate : DrawJig
    {
        private List<Entity> lstEnt;
        private string promp;
        private DelegateJig op;
        private List<object> lstObj;
        private Point3d ptTo;

        /// <summary>
        /// 拖动一组实体
        /// </summary>
        /// <param name="ed">当前CAD 编辑工具Editor</param>
        /// <param name="lstEnt">拖动时重画的实体</param>
        /// <param name="promp">提示信息</param>
        /// <param name="op">按光标点更新实体的委托</param>
        /// <param name="ptTo">选中的点</param>
        /// <param name="lstObj">交给委托的对象</param>
        public static bool Jig(Editor ed, List<Entity> lstEnt, string promp, DelegateJig op, out Point3d ptTo, List<object> lstObj)
        {
            CADJigDelegate jig = new CADJigDelegate();
            jig.lstEnt = lstEnt;
            jig.promp = promp;
            jig.op = op;
            jig.lstObj = lstObj;
            PromptResult dr = ed.Drag(jig);
            // ptTo holds the last sampled point even after a cancel, and anything the delegate
            // changed on the entities also stays, so callers should check the returned flag first.
            ptTo = jig.ptTo;
            return dr.Status == PromptStatus.OK;
        }

        protected override SamplerStatus Sampler(JigPrompts prompts)
        {
            JigPromptPointOptions jigOpts = new JigPromptPointOptions();
            jigOpts.Message = promp;
            PromptPointResult dres = prompts.AcquirePoint(jigOpts);
            // Returning NoChange for an unmoved cursor skips a redraw; since ptTo starts at
            // (0,0,0), a first sample at the origin also counts as unchanged.
            if (ptTo != dres.Value)
            {
                ptTo = dres.Value;
                return SamplerStatus.OK;
            }
            return SamplerStatus.NoChange;
        }

        protected override bool WorldDraw(WorldDraw draw)
        {
            try
            {
                foreach (Entity ent in lstEnt)
                {
                    op(ent, ptTo, lstObj);
                    // Marks the entity's graphics as changed so that the delegate's edits show in
                    // the drag preview.
                    ent.RecordGraphicsModified(true);
                    draw.Geometry.Draw(ent);
                }
            }
            catch (System.Exception ex)
            {
                // An exception from the delegate or from drawing stops this frame before the
                // remaining entities are drawn and reports failure to the drag.
                return false;
            }
            return true;
        }
    }
}
