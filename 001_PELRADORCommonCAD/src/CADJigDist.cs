/*
 * Scales one entity about a base point while the user drags a distance, redrawing it live. Sampler
 * reads a distance relative to the base point and moves the old value into mDist_old. WorldDraw
 * undoes the previous scale by 1/mDist_old, applies the new factor mDist, then draws the entity.
 * The entity itself is modified in place, so when the drag ends it stays scaled by the last
 * accepted factor. Callers can read that factor from mDist.
 */
using System;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Colors;

namespace PELRADOR.Common.CAD
{
    /// <summary>
    /// CAD拉伸
    /// </summary>
    public class CADJigDist : DrawJig
    {
        /// <summary>
        /// ed is stored by the constructor but not read by Sampler or WorldDraw.
        /// </summary>
        private Editor ed;
        private Entity ent;
        private Point3d ptBase;
        private string promp;
        private bool isDwgLine;
        /// <summary>
        /// mDist_old is the factor currently applied to the entity; WorldDraw divides it out before
        /// applying mDist.
        /// </summary>
        public double mDist_old;
        public double mDist;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ed">当前CAD文档的编辑对象</param>
        /// <param name="ent">CAD Entity对象 必须是处在第一数据库</param>
        /// <param name="ptBase">拉伸的基点</param>
        /// <param name="promp">拉伸时候的提示信息</param>
        /// <param name="isDwgLine">是否按下画线快捷键</param>
        public CADJigDist(Editor ed, Entity ent, Point3d ptBase, string promp, bool isDwgLine)
        {
            this.ent = ent;
            this.ptBase = ptBase;
            this.promp = promp;
            this.ed = ed;
            this.isDwgLine = isDwgLine;
            // Both factors start at 1, so the first WorldDraw leaves the entity at its original
            // size before scaling.
            mDist_old = 1;
            mDist = 1;
        }

        protected override SamplerStatus Sampler(JigPrompts prompts)
        {
            JigPromptDistanceOptions jigOpts = new JigPromptDistanceOptions();
            jigOpts.BasePoint = ptBase;
            if (isDwgLine)
                jigOpts.Cursor = CursorType.RubberBand;
            jigOpts.UseBasePoint = true;
            jigOpts.Message = promp;
            PromptDoubleResult dres = prompts.AcquireDistance(jigOpts);
            Double dpt = dres.Value;
            // A changed distance shifts the current factor into mDist_old. An equal distance sets
            // both factors to the same value and returns NoChange, so no redraw happens.
            if (dpt != mDist)
            {
                mDist_old = mDist;
                mDist = dpt;
            }
            else
            {
                mDist_old = mDist;
                mDist = dpt;
                return SamplerStatus.NoChange;
            }

            // The cancel check runs only after a changed value has been stored.
            if (dres.Status == PromptStatus.Cancel)
            {
                return SamplerStatus.Cancel;
            }
            return SamplerStatus.OK;
        }

        protected override bool WorldDraw(WorldDraw draw)
        {
            try
            {
                // A zero factor is replaced by 1, because Matrix3d.Scaling with zero, or dividing
                // by zero, cannot be undone on the next sample.
                if (mDist_old == 0)
                    mDist_old = 1;
                // For example, with mDist_old 2 and mDist 3, the entity is scaled by 0.5 back to
                // its original size, then by 3. The net change from the last frame is 1.5.
                Matrix3d mat = Matrix3d.Scaling(1 / mDist_old, ptBase);
                ent.TransformBy(mat);
                if (mDist == 0)
                    mDist = 1;
                mat = Matrix3d.Scaling(mDist, ptBase);
                ent.TransformBy(mat);
                // Recording the applied factor keeps a second WorldDraw in the same sample from
                // scaling the entity again.
                mDist_old = mDist;
                ent.RecordGraphicsModified(true);
                draw.Geometry.Draw(ent);
            }
            catch (System.Exception e)
            {
                return false;
            }

            return true;
        }
    }
}
