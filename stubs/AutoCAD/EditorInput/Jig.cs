// Stand-in for AutoCAD's jigs (Autodesk.AutoCAD.EditorInput): Editor.Drag reads one line as the sample, which the
// jig's Sampler takes through JigPrompts; then the jig updates (EntityJig.Update) or draws (DrawJig.WorldDraw).
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;

namespace Autodesk.AutoCAD.EditorInput
{
    public abstract class Jig
    {
        protected abstract SamplerStatus Sampler(JigPrompts prompts);
        internal SamplerStatus RunSampler(JigPrompts prompts) { return Sampler(prompts); }
        internal abstract bool RunUpdate();
    }

    public abstract class DrawJig : Jig
    {
        protected abstract bool WorldDraw(WorldDraw draw);
        // What the last WorldDraw drew.
        internal WorldDraw LastDraw { get; private set; }
        internal override bool RunUpdate() { LastDraw = new WorldDraw(); return WorldDraw(LastDraw); }
    }

    public abstract class EntityJig : Jig
    {
        /// <summary>
        /// The entity is not kept: AutoCAD's EntityJig holds it for its Entity property, but this
        /// class has no such property, so a subclass must keep its own reference.
        /// </summary>
        protected EntityJig(Entity entity) { }
        protected abstract bool Update();
        internal override bool RunUpdate() { return Update(); }
    }

    public abstract class JigPromptOptions
    {
        protected JigPromptOptions() { }
        protected JigPromptOptions(string message) { Message = message; }
        public string Message { get; set; }
        public KeywordCollection Keywords { get; } = new KeywordCollection();
        public CursorType Cursor { get; set; }
        internal string FullMessage { get { return (Message ?? "") + Keywords.Display() + ": "; } }
    }

    public abstract class JigPromptGeometryOptions : JigPromptOptions
    {
        protected JigPromptGeometryOptions() { }
        protected JigPromptGeometryOptions(string message) : base(message) { }
        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
    }

    public class JigPromptPointOptions : JigPromptGeometryOptions
    {
        public JigPromptPointOptions() { }
        public JigPromptPointOptions(string message) : base(message) { }
    }

    public class JigPromptDistanceOptions : JigPromptGeometryOptions { }

    public class JigPromptAngleOptions : JigPromptGeometryOptions
    {
        public double DefaultValue { get; set; }
    }

    /// <summary>
    /// The sample for a jig: one input line. A point; for distances a number or a point (distance from the base point);
    /// for angles a number in degrees or a point (angle from the base point, in radians); a keyword; empty is None.
    /// </summary>
    public class JigPrompts
    {
        internal PromptResult Last { get; private set; }

        string Read(JigPromptOptions o, out PromptStatus status, out string keyword)
        {
            keyword = null;
            string s = CommandLine.ReadAnswer(o.FullMessage);
            status = s == null ? PromptStatus.Cancel : s.Trim().Length == 0 ? PromptStatus.None : PromptStatus.OK;
            if (status == PromptStatus.OK)
            {
                Keyword k = o.Keywords.Match(s);
                if (k != null) { status = PromptStatus.Keyword; keyword = k.GlobalName; }
            }
            return s;
        }

        public PromptPointResult AcquirePoint(JigPromptPointOptions options)
        {
            PromptStatus st; string kw;
            while (true)
            {
                string s = Read(options, out st, out kw);
                Point3d? p = st == PromptStatus.OK ? Editor.ParsePoint(s) : null;
                if (st == PromptStatus.OK && p == null) { Console.Out.WriteLine("Point or option keyword required."); continue; }
                PromptPointResult r = new PromptPointResult(st, p ?? (options.UseBasePoint ? options.BasePoint : Point3d.Origin), kw);
                Last = r;
                return r;
            }
        }

        public PromptDoubleResult AcquireDistance(JigPromptDistanceOptions options)
        {
            return Acquire(options, 0, (b, p) => b.DistanceTo(p), 1);
        }

        public PromptDoubleResult AcquireAngle(JigPromptAngleOptions options)
        {
            return Acquire(options, options.DefaultValue, (b, p) => Math.Atan2(p.Y - b.Y, p.X - b.X), Math.PI / 180);
        }

        PromptDoubleResult Acquire(JigPromptGeometryOptions o, double def, Func<Point3d, Point3d, double> fromPoint, double unit)
        {
            PromptStatus st; string kw;
            while (true)
            {
                string s = Read(o, out st, out kw);
                double v = def;
                if (st == PromptStatus.OK)
                {
                    Point3d? p = Editor.ParsePoint(s);
                    if (p != null) v = fromPoint(o.UseBasePoint ? o.BasePoint : Point3d.Origin, p.Value);
                    else if (double.TryParse(s.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v)) v *= unit;
                    else { Console.Out.WriteLine("Requires a value, a point or option keyword."); continue; }
                }
                PromptDoubleResult r = new PromptDoubleResult(st, v, kw);
                Last = r;
                return r;
            }
        }
    }
}
