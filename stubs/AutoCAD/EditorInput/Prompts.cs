// Stand-in for AutoCAD's prompt options and results (Autodesk.AutoCAD.EditorInput). Written from the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>
    /// AutoCAD's PromptStatus also has Modeless and Other members, which this stub leaves out, so
    /// code that switches on them will not build against it.
    /// </summary>
    public enum PromptStatus { None = 5000, OK = 5100, Keyword = -5005, Cancel = -5002, Error = -5001 }
    public enum SamplerStatus { OK = 0, NoChange = 1, Cancel = 2 }
    public enum CursorType { NotSpecified = 0, Crosshair = 1, RectangularCursor = 2, RubberBand = 3 }

    public class Keyword
    {
        public Keyword(string globalName, string localName, string displayName) { GlobalName = globalName; LocalName = localName; DisplayName = displayName; }
        public string GlobalName { get; private set; }
        public string LocalName { get; private set; }
        public string DisplayName { get; private set; }
    }

    public class KeywordCollection
    {
        readonly List<Keyword> items = new List<Keyword>();
        public void Add(string globalName, string localName, string displayName) { items.Add(new Keyword(globalName, localName, displayName)); }
        // The keyword the typed text names (its global or local name in any case, or the start of only one), or null.
        internal Keyword Match(string text)
        {
            text = text.Trim();
            if (text.Length == 0) return null;
            Func<Keyword, Func<string, bool>, bool> any = (k, f) => f(k.GlobalName ?? "") || f(k.LocalName ?? "");
            Keyword exact = items.Find(k => any(k, n => string.Equals(n, text, StringComparison.OrdinalIgnoreCase)));
            if (exact != null) return exact;
            var starts = items.FindAll(k => any(k, n => n.StartsWith(text, StringComparison.OrdinalIgnoreCase)));
            return starts.Count == 1 ? starts[0] : null;
        }
        // " [A/B]" for the prompt message.
        internal string Display()
        {
            if (items.Count == 0) return "";
            var names = new List<string>();
            foreach (var k in items) names.Add(k.DisplayName ?? k.GlobalName);
            return " [" + string.Join("/", names.ToArray()) + "]";
        }
    }

    public abstract class PromptOptions
    {
        protected PromptOptions(string message) { Message = message; }
        internal string Message { get; private set; }
        public KeywordCollection Keywords { get; } = new KeywordCollection();
        internal string FullMessage { get { return (Message ?? "") + Keywords.Display() + ": "; } }
    }

    public abstract class PromptEditorOptions : PromptOptions { protected PromptEditorOptions(string message) : base(message) { } }

    public class PromptPointOptions : PromptEditorOptions
    {
        public PromptPointOptions(string message) : base(message) { }
        public bool AllowNone { get; set; }
        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
    }

    public class PromptDistanceOptions : PromptEditorOptions
    {
        public PromptDistanceOptions(string message) : base(message) { }
    }

    public class PromptStringOptions : PromptEditorOptions
    {
        public PromptStringOptions(string message) : base(message) { }
        public string DefaultValue { get; set; } = "";
    }

    public class PromptEntityOptions : PromptEditorOptions
    {
        internal readonly List<KeyValuePair<Type, bool>> allowed = new List<KeyValuePair<Type, bool>>();
        public PromptEntityOptions(string message) : base(message) { }
        internal string RejectMessage { get; private set; }
        /// <summary>
        /// This only stores the text. AutoCAD's PromptEntityOptions throws if AddAllowedClass is
        /// called before SetRejectMessage, but this stub checks no such order, so a call sequence
        /// that works here can fail in AutoCAD.
        /// </summary>
        public void SetRejectMessage(string message) { RejectMessage = message; }
        /// <summary>Only entities of these classes are taken (exactMatch false also takes derived classes).</summary>
        public void AddAllowedClass(Type type, bool exactMatch) { allowed.Add(new KeyValuePair<Type, bool>(type, exactMatch)); }
        internal bool Allows(Entity e)
        {
            if (allowed.Count == 0) return true;
            foreach (var a in allowed) if (a.Value ? e.GetType() == a.Key : a.Key.IsInstanceOfType(e)) return true;
            return false;
        }
    }

    public class PromptSelectionOptions : PromptOptions
    {
        public PromptSelectionOptions() : base("Select objects") { }
        public string MessageForAdding { get; set; }
    }

    public class PromptResult
    {
        internal PromptResult(PromptStatus status, string stringResult = null) { Status = status; StringResult = stringResult; }
        public PromptStatus Status { get; private set; }
        public string StringResult { get; private set; }
    }

    public class PromptPointResult : PromptResult
    {
        internal PromptPointResult(PromptStatus status, Point3d value, string keyword = null) : base(status, keyword) { Value = value; }
        public Point3d Value { get; private set; }
    }

    public class PromptDoubleResult : PromptResult
    {
        internal PromptDoubleResult(PromptStatus status, double value, string keyword = null) : base(status, keyword) { Value = value; }
        public double Value { get; private set; }
    }

    public class PromptEntityResult : PromptResult
    {
        internal PromptEntityResult(PromptStatus status, ObjectId id, Point3d picked, string keyword = null) : base(status, keyword) { ObjectId = id; PickedPoint = picked; }
        public ObjectId ObjectId { get; private set; }
        public Point3d PickedPoint { get; private set; }
    }

    public class PromptSelectionResult
    {
        internal PromptSelectionResult(PromptStatus status, SelectionSet value) { Status = status; Value = value; }
        public PromptStatus Status { get; private set; }
        public SelectionSet Value { get; private set; }
    }

    public class SelectedObject
    {
        internal SelectedObject(ObjectId id) { ObjectId = id; }
        public ObjectId ObjectId { get; private set; }
    }

    public class SelectionSet
    {
        readonly ObjectId[] ids;
        internal SelectionSet(IEnumerable<ObjectId> ids) { this.ids = new List<ObjectId>(ids).ToArray(); }
        public int Count { get { return ids.Length; } }
        public ObjectId[] GetObjectIds() { return (ObjectId[])ids.Clone(); }
        public SelectedObject this[int index] { get { return new SelectedObject(ids[index]); } }
    }

    public class SelectionAddedEventArgs : EventArgs
    {
        internal SelectionAddedEventArgs(SelectionSet added) { AddedObjects = added; }
        public SelectionSet AddedObjects { get; private set; }
    }
}
