// Stand-in for AutoCAD's Autodesk.AutoCAD.UserInputControls: the suite imports the namespace and uses nothing in it.
namespace Autodesk.AutoCAD.UserInputControls { internal class _NamespacePlaceholder { } }
