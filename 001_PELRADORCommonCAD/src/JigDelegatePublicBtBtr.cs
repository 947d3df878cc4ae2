/*
 * A drag jig whose callback also gets a block table and a block table record, so it can use block
 * definitions while drawing the preview. Sampler shows a rubber band from ptBase_old and offers
 * Undo or R depending on isAddR. It moves the previous ptTo into ptBase before storing the new
 * point. WorldDraw passes all of these to DelegateJigPublicBtBtr.
 */
using System;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;

namespace PELRADOR.Common.CAD
{
    public class JigDelegatePublicBtBtr : DrawJig
    {
        public Transaction tr;
        /// <summary>
        /// bt and btr are only passed through to the callback; this class never reads them itself.
        /// </summary>
        public BlockTable bt;
        public BlockTableRecord btr;
        public string promp;
        public DelegateJigPublicBtBtr op;
        public Point3d ptBase_old;
        public Point3d ptBase;
        public Point3d ptTo;
        public bool isAddR;

        protected override SamplerStatus Sampler(JigPrompts prompts)
        {
            JigPromptPointOptions jigOpts = new JigPromptPointOptions();
            // ptBase_old is the anchor for the rubber band and the prompt, because ptBase is
            // replaced on each sample.
            jigOpts.BasePoint = ptBase_old;
            jigOpts.Cursor = CursorType.RubberBand;
            jigOpts.UseBasePoint = true;
            jigOpts.Message = promp;
            if (!isAddR)
            { jigOpts.Keywords.Add("Undo", "Undo", "放弃(U)"); }
            else
            { jigOpts.Keywords.Add("R", "R", "旋转(R)"); }


            PromptPointResult dres = prompts.AcquirePoint(jigOpts);
            Point3d dpt = dres.Value;
            // A changed point returns OK after moving the old ptTo into ptBase. An unchanged one
            // leaves ptBase equal to ptTo and returns NoChange.
            if (ptTo != dpt)
            {
                ptBase = ptTo;
                ptTo = dpt;
                return SamplerStatus.OK;
            }
            else
            {
                ptBase = ptTo;
                ptTo = dpt;
                return SamplerStatus.NoChange;
            }
        }

        protected override bool WorldDraw(WorldDraw draw)
        {
            try
            {
                // Exceptions from the callback become a false return.
                op(tr, bt, btr, draw, ptBase, ptTo);
            }

            catch (System.Exception ex)
            {
                return false;
            }

            return true;
        }
    }

}
