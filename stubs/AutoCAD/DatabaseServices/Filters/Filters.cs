// Stand-in for AutoCAD's Autodesk.AutoCAD.DatabaseServices.Filters: the code imports the namespace and uses none of its types.
namespace Autodesk.AutoCAD.DatabaseServices.Filters
{
    internal static class _NamespacePlaceholder { }
}
