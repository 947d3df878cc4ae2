// Stand-in for AutoCAD's Editor (Autodesk.AutoCAD.EditorInput). Its input is the command line's (CommandLine): each
// prompt writes its message to standard output and reads one line: "x,y[,z]" a point, a number, one of the prompt's
// keywords (any case), an empty line is Enter, "*Cancel*" or the end of input is Cancel. Selections apply the
// SelectionFilter to the entities of the current space. Views are only kept. Written from the suite's call sites.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public sealed class Editor
    {
        ObjectId[] implied = new ObjectId[0];
        ViewTableRecord view, previous;

        internal Editor(Document doc) { Document = doc; }
        public Document Document { get; private set; }

        public void WriteMessage(string message) { Console.Out.Write(message); }

        /// <summary>There is no screen: nothing to regenerate or update.</summary>
        public void Regen() { }
        public void UpdateScreen() { }

        // ----- views -----
        public ViewTableRecord GetCurrentView()
        {
            // Until a view is set, this reports a 420 by 297 view centred at 210,148.5, whereas
            // AutoCAD reports the view actually on screen.
            if (view == null) SetView(new Point2d(0, 0), new Point2d(420, 297));
            return new ViewTableRecord { CenterPoint = view.CenterPoint, Height = view.Height, Width = view.Width };
        }
        public void SetCurrentView(ViewTableRecord value)
        {
            previous = view;
            // Only centre, height and width are kept; the target, view direction and twist that an
            // AutoCAD view also carries are lost here.
            view = new ViewTableRecord { CenterPoint = value.CenterPoint, Height = value.Height, Width = value.Width };
        }
        internal void SetView(Point2d min, Point2d max)
        {
            SetCurrentView(new ViewTableRecord { CenterPoint = new Point2d((min.X + max.X) / 2, (min.Y + max.Y) / 2), Width = max.X - min.X, Height = max.Y - min.Y });
        }
        internal void PreviousView() { if (previous != null) SetCurrentView(previous); }

        // ----- parsing -----
        /// <summary>"x,y[,z]" in invariant culture, or null.</summary>
        internal static Point3d? ParsePoint(string text)
        {
            if (text == null) return null;
            string[] p = text.Trim().Split(',');
            if (p.Length < 2 || p.Length > 3) return null;
            double[] v = new double[3];
            for (int i = 0; i < p.Length; i++)
                if (!double.TryParse(p[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out v[i])) return null;
            return new Point3d(v[0], v[1], v[2]);
        }
        static bool ParseNumber(string text, out double v) { return double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out v); }

        // ----- prompts -----
        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            while (true)
            {
                string s = CommandLine.ReadAnswer(options.FullMessage);
                if (s == null) return new PromptPointResult(PromptStatus.Cancel, Point3d.Origin);
                if (s.Trim().Length == 0) return new PromptPointResult(PromptStatus.None, Point3d.Origin);
                Keyword k = options.Keywords.Match(s);
                if (k != null) return new PromptPointResult(PromptStatus.Keyword, Point3d.Origin, k.GlobalName);
                Point3d? p = ParsePoint(s);
                if (p != null) return new PromptPointResult(PromptStatus.OK, p.Value);
                Console.Out.WriteLine("Point or option keyword required.");
            }
        }

        public PromptPointResult GetCorner(string message, Point3d basePoint)
        {
            return GetPoint(new PromptPointOptions(message) { BasePoint = basePoint, UseBasePoint = true });
        }

        /// <summary>A number, or two points (the second asked for) whose distance is taken.</summary>
        public PromptDoubleResult GetDistance(PromptDistanceOptions options)
        {
            while (true)
            {
                string s = CommandLine.ReadAnswer(options.FullMessage);
                if (s == null) return new PromptDoubleResult(PromptStatus.Cancel, 0);
                if (s.Trim().Length == 0) return new PromptDoubleResult(PromptStatus.None, 0);
                Keyword k = options.Keywords.Match(s);
                if (k != null) return new PromptDoubleResult(PromptStatus.Keyword, 0, k.GlobalName);
                double d;
                if (ParseNumber(s, out d)) return new PromptDoubleResult(PromptStatus.OK, d);
                Point3d? p = ParsePoint(s);
                if (p != null)
                {
                    // A missing or unreadable second point ends the prompt as Cancel, where
                    // AutoCAD would ask for the point again.
                    Point3d? q = ParsePoint(CommandLine.ReadAnswer("Specify second point: "));
                    if (q == null) return new PromptDoubleResult(PromptStatus.Cancel, 0);
                    return new PromptDoubleResult(PromptStatus.OK, p.Value.DistanceTo(q.Value));
                }
                Console.Out.WriteLine("Requires numeric distance, second point, or option keyword.");
            }
        }

        public PromptResult GetString(PromptStringOptions options)
        {
            string msg = options.Message + (string.IsNullOrEmpty(options.DefaultValue) ? "" : " <" + options.DefaultValue + ">") + ": ";
            // The whole line, spaces included, is the answer whatever the options say, whereas
            // AutoCAD ends a string at a space unless spaces are allowed; an empty line gives the
            // default value.
            string s = CommandLine.ReadAnswer(msg);
            if (s == null) return new PromptResult(PromptStatus.Cancel);
            return new PromptResult(PromptStatus.OK, s.Length == 0 ? options.DefaultValue : s);
        }

        /// <summary>A handle (hex), or a point picking the entity whose extents hold it (the smallest such).</summary>
        public PromptEntityResult GetEntity(PromptEntityOptions options)
        {
            while (true)
            {
                string s = CommandLine.ReadAnswer(options.FullMessage);
                if (s == null) return new PromptEntityResult(PromptStatus.Cancel, ObjectId.Null, Point3d.Origin);
                if (s.Trim().Length == 0) return new PromptEntityResult(PromptStatus.None, ObjectId.Null, Point3d.Origin);
                Keyword k = options.Keywords.Match(s);
                if (k != null) return new PromptEntityResult(PromptStatus.Keyword, ObjectId.Null, Point3d.Origin, k.GlobalName);
                Point3d? p = ParsePoint(s);
                Entity hit = p != null ? PickAt(p.Value) : ByHandle(s.Trim());
                if (hit == null) { Console.Out.WriteLine("Nothing selected."); continue; }
                if (!options.Allows(hit)) { Console.Out.WriteLine(options.RejectMessage ?? "Invalid object."); continue; }
                Point3d picked = p ?? Center(hit.ExtentsOrEmpty());
                return new PromptEntityResult(PromptStatus.OK, hit.ObjectId, picked);
            }
        }

        static Point3d Center(Extents3d e)
        {
            return e.IsEmpty ? Point3d.Origin : new Point3d((e.MinPoint.X + e.MaxPoint.X) / 2, (e.MinPoint.Y + e.MaxPoint.Y) / 2, (e.MinPoint.Z + e.MaxPoint.Z) / 2);
        }

        Entity PickAt(Point3d p)
        {
            Entity best = null;
            double area = double.MaxValue;
            foreach (Entity e in SpaceEntities())
            {
                if (!e.HoldsPoint(p)) continue;
                Extents3d x = e.ExtentsOrEmpty();
                double a = (x.MaxPoint.X - x.MinPoint.X) * (x.MaxPoint.Y - x.MinPoint.Y);
                if (a < area) { area = a; best = e; }
            }
            return best;
        }

        Entity ByHandle(string text)
        {
            long h;
            if (!long.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out h)) return null;
            Entity e = Document.Database.Get(h) as Entity;
            return e == null || e.IsErased ? null : e;
        }

        IEnumerable<Entity> SpaceEntities()
        {
            BlockTableRecord btr = Document.Database.CurrentSpaceId.Obj as BlockTableRecord;
            return btr == null ? Enumerable.Empty<Entity>() : btr.Entities.ToList();
        }

        // ----- selection -----
        public PromptSelectionResult GetSelection() { return GetSelection(new PromptSelectionOptions(), null); }
        public PromptSelectionResult GetSelection(SelectionFilter filter) { return GetSelection(new PromptSelectionOptions(), filter); }
        /// <summary>
        /// One line: ALL, "W x1,y1 x2,y2" (window), "C x1,y1 x2,y2" (crossing) or handles separated by spaces; the filter
        /// then applies. An empty line selects nothing (Error).
        /// </summary>
        public PromptSelectionResult GetSelection(PromptSelectionOptions options, SelectionFilter filter)
        {
            while (true)
            {
                string s = CommandLine.ReadAnswer((options.MessageForAdding ?? options.Message) + ": ");
                if (s == null) return new PromptSelectionResult(PromptStatus.Cancel, null);
                string[] w = s.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0) return Result(new List<ObjectId>());
                string k = w[0].ToUpperInvariant();
                if (k == "ALL") return SelectAll(filter);
                if ((k == "W" || k == "C") && w.Length == 3 && ParsePoint(w[1]) != null && ParsePoint(w[2]) != null)
                    return k == "W" ? SelectWindow(ParsePoint(w[1]).Value, ParsePoint(w[2]).Value, filter)
                                    : SelectCrossingWindow(ParsePoint(w[1]).Value, ParsePoint(w[2]).Value, filter);
                var ents = w.Select(ByHandle).ToList();
                if (ents.Contains(null)) { Console.Out.WriteLine("*Invalid selection*\nExpects ALL, W x1,y1 x2,y2, C x1,y1 x2,y2 or handles."); continue; }
                return Result(ents.Distinct().Where(e => filter == null || filter.Matches(e)).Select(e => e.ObjectId));
            }
        }

        static PromptSelectionResult Result(IEnumerable<ObjectId> ids)
        {
            var l = ids.ToList();
            return new PromptSelectionResult(l.Count > 0 ? PromptStatus.OK : PromptStatus.Error, l.Count > 0 ? new SelectionSet(l) : null);
        }

        PromptSelectionResult Select(SelectionFilter filter, Func<Entity, bool> where)
        {
            return Result(SpaceEntities().Where(e => where(e) && (filter == null || filter.Matches(e))).Select(e => e.ObjectId));
        }

        public PromptSelectionResult SelectAll(SelectionFilter filter) { return Select(filter, e => true); }

        /// <summary>Entities whose extents lie inside the window.</summary>
        public PromptSelectionResult SelectWindow(Point3d pt1, Point3d pt2, SelectionFilter filter) { return Select(filter, e => e.InsideWindow(pt1, pt2)); }

        /// <summary>Entities inside the window or whose outline meets it.</summary>
        public PromptSelectionResult SelectCrossingWindow(Point3d pt1, Point3d pt2) { return SelectCrossingWindow(pt1, pt2, null); }
        public PromptSelectionResult SelectCrossingWindow(Point3d pt1, Point3d pt2, SelectionFilter filter) { return Select(filter, e => e.CrossesWindow(pt1, pt2)); }

        /// <summary>Entities the fence (a polyline through the points) passes through.</summary>
        public PromptSelectionResult SelectFence(Point3dCollection fence, SelectionFilter filter)
        {
            var pts = new List<Point3d>();
            foreach (Point3d p in fence) pts.Add(p);
            return Select(filter, e => e.CrossesFence(pts));
        }

        // ----- pickfirst -----
        public PromptSelectionResult SelectImplied()
        {
            return Result(implied.Where(id => id.Obj is Entity && !id.IsErased));
        }
        public void SetImpliedSelection(ObjectId[] selectedObjects) { implied = (ObjectId[])(selectedObjects ?? new ObjectId[0]).Clone(); }

        // ----- jigs -----
        /// <summary>
        /// Reads one line as the jig's sample: runs its Sampler (whose Acquire call reads the line), then Update
        /// (EntityJig) or WorldDraw (DrawJig) when the sample is a point/value; returns the sample's status.
        /// </summary>
        public PromptResult Drag(Jig jig)
        {
            var prompts = new JigPrompts();
            SamplerStatus ss = jig.RunSampler(prompts);
            PromptResult r = prompts.Last ?? new PromptResult(PromptStatus.Cancel);
            if (ss == SamplerStatus.Cancel) return new PromptResult(PromptStatus.Cancel);
            if (r.Status == PromptStatus.OK && !jig.RunUpdate()) return new PromptResult(PromptStatus.Error);
            return new PromptResult(r.Status, r.StringResult);
        }
    }
}
