/*
 * Declares the public class Cmd in the CADBatchPrint namespace. It has only an empty constructor,
 * so it holds no state and runs nothing by itself.
 */
using PELRADOR.Common.CAD;
using PELRADOR.Common.DAL;
using PELRADOR.Common.UC;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using System.Windows.Forms;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.PlottingServices;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Autodesk.AutoCAD.DatabaseServices.Filters;

namespace CADBatchPrint
{
    public class Cmd
    {
        public Cmd()
        {
        }
    }
}
