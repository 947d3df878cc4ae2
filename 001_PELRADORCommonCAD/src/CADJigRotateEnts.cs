/*
 * Rotates a list of entities together about one base point while the user drags an angle. Sampling
 * matches the single-entity rotate jig: the previous angle is kept in mAngle_old and mAngle takes
 * the new one. WorldDraw builds one rotation matrix for the increment since the last frame and
 * applies it in place to every entity before drawing it. The entities keep that rotation after the
 * drag.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Colors;

namespace PELRADOR.Common.CAD
{
    /// <summary>
    /// The caller owns the entity list, and every entity in it is transformed in place.
    /// </summary>
    public class CADJigRotateEnts : DrawJig
    {
        private List<Entity> lstEnt;
        private Point3d ptBase;
        private string promp;
        public double mAngle;
        public double mAngle_old;
        public bool isDwgLine;
        public CADJigRotateEnts(List<Entity> lstEnt, Point3d ptBase, string promp, bool isDwgLine)
        {
            this.lstEnt = lstEnt;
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
            jigOpts.DefaultValue = 0;
            PromptDoubleResult dres = prompts.AcquireAngle(jigOpts);
            Double dpt = dres.Value;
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
                // One matrix for the whole group keeps every entity turning by the same amount
                // about the same point, so their positions relative to each other hold.
                Matrix3d mat = Matrix3d.Rotation(mAngle - mAngle_old, Vector3d.ZAxis, ptBase);
                // An empty list draws nothing but still records the angle below.
                foreach (Entity ent in lstEnt)
                {
                    ent.TransformBy(mat);
                    ent.RecordGraphicsModified(true);
                    draw.Geometry.Draw(ent);
                }
                // mAngle_old is updated only after the loop, so every entity receives the same
                // delta. An exception part way through leaves the earlier entities rotated and the
                // later ones not.
                mAngle_old = mAngle;
            }
            catch (System.Exception e)
            {
                return false;
            }
            return true;
        }
    }
}
