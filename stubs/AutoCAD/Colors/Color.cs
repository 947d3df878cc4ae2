// Stand-in for AutoCAD's Autodesk.AutoCAD.Colors: a colour as an AutoCAD colour index (0 ByBlock, 256 ByLayer).
namespace Autodesk.AutoCAD.Colors
{
    /// <summary>
    /// AutoCAD's Color can also hold true colours and colour-book colours, but this stub keeps only
    /// the index, and Equals compares nothing else.
    /// </summary>
    public enum ColorMethod { ByBlock = 0, ByLayer = 1, ByAci = 2 }

    public sealed class Color
    {
        Color(ColorMethod method, short index) { ColorMethod = method; ColorIndex = index; }
        internal ColorMethod ColorMethod { get; }
        public short ColorIndex { get; }
        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex)
        {
            if (colorMethod == ColorMethod.ByLayer) colorIndex = 256;
            else if (colorMethod == ColorMethod.ByBlock) colorIndex = 0;
            else if (colorIndex == 256) colorMethod = ColorMethod.ByLayer;
            else if (colorIndex == 0) colorMethod = ColorMethod.ByBlock;
            return new Color(colorMethod, colorIndex);
        }
        public override bool Equals(object obj) => obj is Color c && c.ColorIndex == ColorIndex;
        public override int GetHashCode() => ColorIndex;
        public override string ToString() => ColorIndex == 256 ? "BYLAYER" : ColorIndex == 0 ? "BYBLOCK" : ColorIndex.ToString();
    }
}
