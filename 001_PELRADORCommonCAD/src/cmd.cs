/*
 * Declares a public class named cmd that has no members.
 */
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;

namespace PELRADOR.Common.CAD
{
    public class cmd
    {
    }
}
