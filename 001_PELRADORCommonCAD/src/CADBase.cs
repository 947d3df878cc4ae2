/*
 * Exposes the drawing scale stored as XData on layer 0 of the active document's database.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AutoCAD.Runtime;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Interop;

namespace PELRADOR.Common.CAD
{
    public class CADBase
    {
        /// <summary>
        /// 图纸比例
        /// </summary>
        public static double DwgSc
        {
            get
            {
                // The value is read on every access from whichever document is active at that
                // moment.
                Autodesk.AutoCAD.DatabaseServices.Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
                string sc;
                // The stored text is parsed with double.Parse, which throws if it is not a number
                // in the current culture's format.
                if (CADXData.TryGetXDataByLayer0(db, "DWGSC", out sc))
                {
                    return double.Parse(sc);
                }
                else
                {
                    return 1d;// 100;有图纸不确定的情况，如果设为100影响比较大所以先设为1；
                }
            }
        }
    }


}
