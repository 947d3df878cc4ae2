/*
 * Builds an AutoCAD selection from filter conditions chosen in a dialog and a rectangle picked in
 * the drawing. ToSSetSelect shows frmSSet and, on OK, hands its DicRe dictionary to TryGetSSet.
 * TryGetSSet prompts for two corners, converts the dictionary to DXF typed values through GetLstTv
 * and runs a crossing-window selection with them. The ids found become the editor's implied
 * selection; a cancelled dialog or an aborted pick leaves the selection unchanged.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using PELRADOR.Common.CAD;
using System;
using System.Collections.Generic;
namespace PELRADOR.Tools.CAD
{
    /// <summary>
    /// 选择集
    /// </summary>
    public class SSetSelect
    {
        /// <summary>
        /// Captured once, so every prompt and selection runs in the drawing that was active when
        /// this object was built.
        /// </summary>
        private Autodesk.AutoCAD.ApplicationServices.Document doc = null;

        public SSetSelect()
        {
            doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
        }

        /// <summary>
        /// 选择集选择
        /// </summary>
        public void ToSSetSelect()
        {
            PELRADOR.Tools.CAD.UI.frmSSet frmSSet = new UI.frmSSet();

            if (frmSSet.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Dictionary<string, string> dicRe = frmSSet.DicRe;
                ObjectId[] entIds;
                if (TryGetSSet(dicRe, out entIds))
                {
                    doc.Editor.SetImpliedSelection(entIds);
                }
            }
        }

        /// <summary>
        /// 获取选择集
        /// </summary>
        public bool TryGetSSet(Dictionary<string, string> dicRe, out ObjectId[] entIds)
        {
            // Stays null with a false result when either point prompt fails or the selection
            // status is not OK, such as when nothing in the window passes the filter.
            entIds = null;
            Point3d pt = new Point3d();
            Point3d pt1 = new Point3d();

            if (CADInteract.SelectPt("\n请选择一点", out pt))
            {
                if (CADInteract.SelectCorner(pt, "\n请选择另一点", out pt1))
                {
                    List<TypedValue> lstTv = GetLstTv(dicRe);

                    TypedValue[] tvarr = new TypedValue[lstTv.Count];
                    lstTv.CopyTo(tvarr);

                    // Conditions without logical operators must all hold, so type 图块 with layer A
                    // keeps only block references on layer A.
                    SelectionFilter sf = new SelectionFilter(tvarr);

                    PromptSelectionResult res = doc.Editor.SelectCrossingWindow(pt, pt1, sf);

                    if (res.Status == PromptStatus.OK)
                    {
                        entIds = res.Value.GetObjectIds();
                        return true;
                    }
                    else
                    { 
                        entIds = null;
                        return false;
                    }
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Maps dialog keys to DXF group codes: EntType to 0 (图块 to INSERT, 多义线 to LWPOLYLINE and
        /// so on), BlockName to 2, AppName to 1001, Color to 62 and Layer to 8. Absent keys and
        /// unlisted labels add nothing.
        /// </summary>
        private List<TypedValue> GetLstTv(Dictionary<string, string> dicRe)
        {
            List<TypedValue> lstTv = new List<TypedValue>();
            if (dicRe.ContainsKey("EntType"))
            {
                if (dicRe["EntType"].Equals("图块"))
                    lstTv.Add(new TypedValue((int)DxfCode.Start, "INSERT"));
                else if (dicRe["EntType"].Equals("圆"))
                    lstTv.Add(new TypedValue((int)DxfCode.Start, "CIRCLE"));
                else if (dicRe["EntType"].Equals("直线"))
                    lstTv.Add(new TypedValue((int)DxfCode.Start, "LINE"));
                else if (dicRe["EntType"].Equals("单行文字"))
                    lstTv.Add(new TypedValue((int)DxfCode.Start, "TEXT"));
                else if (dicRe["EntType"].Equals("多行文字"))
                    lstTv.Add(new TypedValue((int)DxfCode.Start, "MTEXT"));
                else if (dicRe["EntType"].Equals("多义线"))
                    lstTv.Add(new TypedValue((int)DxfCode.Start, "LWPOLYLINE"));
                else if (dicRe["EntType"].Equals("标注"))
                    lstTv.Add(new TypedValue((int)DxfCode.Start, "DIMENSION"));
            }
            if (dicRe.ContainsKey("BlockName"))
                lstTv.Add(new TypedValue((int)DxfCode.BlockName, dicRe["BlockName"]));
            if (dicRe.ContainsKey("AppName"))
                lstTv.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, dicRe["AppName"]));
            // Colour text "1" becomes (62, 1); text that is not a whole number in short range
            // makes Convert.ToInt16 throw.
            if (dicRe.ContainsKey("Color"))
                lstTv.Add(new TypedValue((int)DxfCode.Color, Convert.ToInt16(dicRe["Color"])));
            if (dicRe.ContainsKey("Layer"))
                lstTv.Add(new TypedValue((int)DxfCode.LayerName, dicRe["Layer"]));

            return lstTv;
        }
    }
}
