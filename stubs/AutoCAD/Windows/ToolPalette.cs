// Stand-in for AutoCAD's Autodesk.AutoCAD.Windows.ToolPalette: the suite imports the namespace and uses nothing in it.
namespace Autodesk.AutoCAD.Windows.ToolPalette { internal class _NamespacePlaceholder { } }
