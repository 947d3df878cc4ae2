// Stand-in for AutoCAD's Autodesk.AutoCAD.Ribbon: one ribbon palette set holding an (unshown) ribbon control.
using Autodesk.Windows;

namespace Autodesk.AutoCAD.Ribbon
{
    public class RibbonPaletteSet
    {
        public RibbonControl RibbonControl { get; } = new RibbonControl();
    }

    public static class RibbonServices
    {
        public static RibbonPaletteSet RibbonPaletteSet { get; } = new RibbonPaletteSet();
    }
}
