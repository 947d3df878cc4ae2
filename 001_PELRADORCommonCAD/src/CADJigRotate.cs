/*
 * Rotates one entity about a base point while the user drags an angle, redrawing it live. Sampler
 * reads an angle measured from the base point and moves the previous value into mAngle_old.
 * WorldDraw rotates the entity in place around the Z axis by the difference since the last frame.
 * As a result, the entity's total rotation always matches the latest angle. Callers can read the
 * final angle from mAngle after the drag.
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
    /// CAD动态JIG(旋转)单CAD实体图元
    /// </summary>
    public class CADJigRotate : DrawJig
    {
        private Entity ent;
        private Point3d ptBase;
        private string promp;
        /// <summary>
        /// mAngle starts at the default 0, so the total rotation applied to the entity equals
        /// mAngle, in radians as AcquireAngle returns it.
        /// </summary>
        public double mAngle;
        public double mAngle_old;
        public bool isDwgLine;
        /// <summary>
        /// CAD实体动态图元构造函数
        /// </summary>
        /// <param name="ent">被绘制动态jig的CAD Entity</param>
        /// <param name="ptBase">动态绘制的基点</param>
        /// <param name="promp">绘制动态过程中坐标的提示信息</param>
        /// <param name="isDwgLine">是否按画线快捷键</param>
        public CADJigRotate(Entity ent, Point3d ptBase, string promp, bool isDwgLine)
        {
            this.ent = ent;
            this.ptBase = ptBase;
            this.promp = promp;
            this.isDwgLine = isDwgLine;
        }

        protected override SamplerStatus Sampler(JigPrompts prompts)
        {
            JigPromptAngleOptions jigOpts = new JigPromptAngleOptions();
            jigOpts.BasePoint = ptBase;
            if (isDwgLine)
                jigOpts.Cursor = CursorType.RubberBand;
            jigOpts.UseBasePoint = true;
            jigOpts.Message = promp;
            // The default angle is 0, matching the unrotated starting state of the entity.
            jigOpts.DefaultValue = 0;
            PromptDoubleResult dres = prompts.AcquireAngle(jigOpts);
            Double dpt = dres.Value;
            // An unchanged angle makes mAngle_old equal mAngle and returns NoChange. A changed one
            // keeps the previous value for the delta.
            if (dpt != mAngle)
            {
                mAngle_old = mAngle;
                mAngle = dpt;
            }
            else
            {
                mAngle_old = mAngle;
                mAngle = dpt;
                return SamplerStatus.NoChange;
            }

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
                // Only the increment is applied. For example, with mAngle_old 0.5 and mAngle 0.8,
                // the entity turns by 0.3 radians about ptBase.
                Matrix3d mat = Matrix3d.Rotation(mAngle - mAngle_old, Vector3d.ZAxis, ptBase);
                ent.TransformBy(mat);
                // Recording the applied angle makes any repeated WorldDraw rotate by 0 instead of
                // rotating again.
                mAngle_old = mAngle;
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
