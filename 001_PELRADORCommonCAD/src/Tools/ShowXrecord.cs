/*
 * Declares ShowXrecord with no members, so it does nothing by itself.
 */
namespace PELRADOR.Common.CAD.Tools
{
    using Autodesk.AutoCAD.Runtime;
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AutoCAD.ApplicationServices;


    public class ShowXrecord
    {
    }
}
