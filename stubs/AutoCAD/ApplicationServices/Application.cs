// Stand-in for AutoCAD's Autodesk.AutoCAD.ApplicationServices: the application, its documents (each a Database with
// its Editor) and the document collection. Dialogs are plain WinForms forms. Written from the suite's call sites.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        static Interop.AcadApplicationClass acadApp;
        /// <summary>The COM-like application object (an Autodesk.AutoCAD.Interop.AcadApplication).</summary>
        public static object AcadApplication { get { return acadApp ?? (acadApp = new Interop.AcadApplicationClass()); } }
        public static DocumentCollection DocumentManager { get { return Core.Application.DocumentManager; } }
        public static DialogResult ShowModalDialog(Form formToShow) { return formToShow.ShowDialog(); }
        /// <summary>Shows the form without waiting; the command loop keeps its messages flowing while it waits for input.</summary>
        public static void ShowModelessDialog(Form formToShow) { formToShow.Show(); }
    }

    /// <summary>A drawing open in the host: its database, editor, window and the per-document command state.</summary>
    public sealed class Document : Autodesk.AutoCAD.Runtime.DisposableWrapper
    {
        internal readonly Dictionary<Type, object> commandObjects = new Dictionary<Type, object>();
        internal readonly Dictionary<string, object> variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase) { { "FILEDIA", (short)1 } };

        internal Document(Database db, string name, bool isNamed, bool readOnly)
        {
            Database = db;
            Name = name;
            IsNamedDrawing = isNamed;
            IsReadOnly = readOnly;
            Editor = new Editor(this);
        }
        public Database Database { get; private set; }
        public Editor Editor { get; private set; }
        /// <summary>The drawing's path as it was opened, or DrawingN.dwg for a new drawing.</summary>
        public string Name { get; internal set; }
        internal bool IsNamedDrawing { get; set; }
        internal bool IsReadOnly { get; private set; }
        internal bool IsClosed { get; set; }
        public TransactionManager TransactionManager { get { return Database.TransactionManager; } }
        public Autodesk.AutoCAD.Windows.Window Window { get; } = new Autodesk.AutoCAD.Windows.Window();
        internal int LockCount { get; set; }

        public DocumentLock LockDocument() { return new DocumentLock(this); }

        /// <summary>Queues the text for the command line; it runs when the command line is idle (see CommandLine).</summary>
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            CommandLine.Enqueue(this, command);
        }

        internal object GetVariable(string name) { object v; return variables.TryGetValue(name, out v) ? v : null; }
        internal void SetVariable(string name, object value) { variables[name] = value; }

        public void CloseAndDiscard() { Core.Application.DocumentManager.Close(this); }
        public void CloseAndSave(string fileName)
        {
            Database.SaveAs(fileName, DwgVersion.Current);
            Core.Application.DocumentManager.Close(this);
        }
    }

    public sealed class DocumentLock : IDisposable
    {
        readonly Document doc;
        internal DocumentLock(Document doc) { this.doc = doc; doc.LockCount++; }
        public void Dispose() { if (doc.LockCount > 0) doc.LockCount--; }
    }

    public class DocumentCollectionEventArgs : EventArgs { }

    public class DocumentLockModeChangedEventArgs : EventArgs
    {
        internal DocumentLockModeChangedEventArgs(string globalCommandName) { GlobalCommandName = globalCommandName; }
        public string GlobalCommandName { get; private set; }
        internal bool Vetoed { get; private set; }
        public void Veto() { Vetoed = true; }
    }

    /// <summary>The open documents; the last one opened or added becomes the active one.</summary>
    public sealed class DocumentCollection : IEnumerable
    {
        readonly List<Document> docs = new List<Document>();
        Document active;
        int untitled;

        public int Count { get { return docs.Count; } }
        public Document MdiActiveDocument
        {
            get { return active; }
            internal set { if (value == null || docs.Contains(value)) { active = value; HostApplicationServices.WorkingDatabase = value?.Database; } }
        }
        public IEnumerator GetEnumerator() { return docs.ToArray().GetEnumerator(); }

        /// <summary>A new drawing from the template; a template that does not exist gives an empty drawing.</summary>
        public Document Add(string templateFileName)
        {
            Database db = new Database(true, false);
            if (!string.IsNullOrEmpty(templateFileName) && File.Exists(templateFileName))
                db.ReadDwgFile(templateFileName, FileShare.Read, true, "");
            return Activate(new Document(db, "Drawing" + (++untitled) + ".dwg", false, false));
        }

        public Document Open(string fileName, bool forReadOnly)
        {
            Database db = new Database(false, false);
            db.ReadDwgFile(fileName, FileShare.ReadWrite, true, "");
            return Activate(new Document(db, fileName, true, forReadOnly));
        }

        Document Activate(Document d)
        {
            docs.Add(d);
            MdiActiveDocument = d;
            return d;
        }

        internal void Close(Document d)
        {
            docs.Remove(d);
            d.IsClosed = true;
            if (active == d) MdiActiveDocument = docs.Count == 0 ? null : docs[docs.Count - 1];
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
        /// <summary>The AutoCAD release the stand-in answers as (2013, R19.0).</summary>
        public static Version Version { get; } = new Version(19, 0);
    }
}
