// Stand-in for AutoCAD's Autodesk.AutoCAD.GraphicsInterface: there is no screen; a WorldDraw keeps the drawables
// a jig draws so the caller can see them. Written from the suite's call sites.
using System.Collections.Generic;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.GraphicsInterface
{
    /// <summary>Anything that can be drawn (the database objects derive from it).</summary>
    public abstract class Drawable : RXObject { }

    public class WorldGeometry
    {
        internal List<Drawable> Drawn { get; } = new List<Drawable>();
        public bool Draw(Drawable value) { Drawn.Add(value); return true; }
    }

    public class WorldDraw
    {
        public WorldGeometry Geometry { get; } = new WorldGeometry();
    }

    /// <summary>A text style's TrueType font; an empty TypeFace means a shape (SHX) font.</summary>
    public struct FontDescriptor
    {
        string typeFace;
        public FontDescriptor(string typeFace, bool bold, bool italic, int characterSet, int pitchAndFamily) { this.typeFace = typeFace; }
        public string TypeFace { get { return typeFace ?? ""; } }
    }
}
