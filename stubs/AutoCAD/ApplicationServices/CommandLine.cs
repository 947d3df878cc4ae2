// Stand-in for AutoCAD's command line, the part of the host that runs commands: a registry of the commands found by
// scanning loaded assemblies for [CommandMethod], the host's own commands (ZOOM, REGEN/RE, FILEDIA, QSAVE, CLOSE,
// NETLOAD, -PLOT), and one input: the lines queued by Document.SendStringToExecute first, then CommandLine.Input
// (standard input unless a test replaces it). Not an AutoCAD type; the host program and tests drive it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.PlottingServices;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class CommandLine
    {
        /// <summary>
        /// Where typed lines come from once the queue is empty (Console.In by default; tests may set a StringReader).
        /// Setting it starts a new input: lines still queued are dropped.
        /// </summary>
        public static TextReader Input
        {
            get { return input; }
            set { input = value; queue.Clear(); pending = null; }
        }
        static TextReader input = Console.In;
        // A read of Input still waiting for its line (started while a modeless form was open).
        static Task<string> pending;

        /// <summary>The commands by name (any case): built-ins and those of loaded assemblies.</summary>
        internal static readonly Dictionary<string, Action<Document>> Commands = new Dictionary<string, Action<Document>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>True while a command runs; queued text waits until it is false again.</summary>
        internal static bool Busy { get; private set; }

        static readonly LinkedList<KeyValuePair<Document, string>> queue = new LinkedList<KeyValuePair<Document, string>>();
        static readonly List<string> loadedFolders = new List<string>();
        static readonly HashSet<Assembly> registered = new HashSet<Assembly>();

        static DocumentCollection Docs { get { return Core.Application.DocumentManager; } }

        static CommandLine()
        {
            Commands["ZOOM"] = Zoom;
            Commands["REGEN"] = Commands["RE"] = d => d.Editor.Regen();
            Commands["FILEDIA"] = d => SetVariableCommand(d, "FILEDIA");
            Commands["QSAVE"] = QSave;
            Commands["CLOSE"] = d => Docs.Close(d);
            Commands["NETLOAD"] = d => { string p = ReadAnswer("Assembly file name: "); if (p != null) Load(p.Trim('"')); };
            Commands["-PLOT"] = d => new Plotter(d).Run();
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string file = new AssemblyName(e.Name).Name + ".dll";
                foreach (string dir in loadedFolders.ToArray())
                    if (File.Exists(Path.Combine(dir, file))) return Assembly.LoadFrom(Path.Combine(dir, file));
                return null;
            };
            // Like the host, commands are taken from every assembly that uses the stand-in, as it loads.
            AppDomain.CurrentDomain.AssemblyLoad += (s, e) => { if (UsesHost(e.LoadedAssembly)) Register(e.LoadedAssembly); };
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) if (UsesHost(a)) Register(a);
        }

        static bool UsesHost(Assembly a)
        {
            string me = typeof(CommandLine).Assembly.GetName().Name;
            return !a.IsDynamic && a.GetReferencedAssemblies().Any(n => n.Name == me);
        }

        // ----- input -----

        /// <summary>Queues text as the document's command-line input, one line per "\n".</summary>
        internal static void Enqueue(Document doc, string text)
        {
            string[] lines = text.Replace("\r\n", "\n").Split('\n');
            int n = lines.Length;
            if (n > 0 && lines[n - 1].Length == 0) n--;
            for (int i = 0; i < n; i++) queue.AddLast(new KeyValuePair<Document, string>(doc, lines[i]));
        }

        // The next input line (queued first, then Input), or null at the end of input.
        static string NextLine(bool queuedOnly, out Document from)
        {
            from = null;
            if (queue.Count > 0)
            {
                var first = queue.First.Value;
                queue.RemoveFirst();
                from = first.Key;
                return first.Value;
            }
            if (queuedOnly) return null;
            if (pending == null && System.Windows.Forms.Application.OpenForms.Count == 0) return Input.ReadLine();
            // A modeless form is open: keep its messages flowing while the line is awaited. Text it queues meanwhile
            // comes first when no command runs (the command line is idle); the read stays pending for the next line.
            TextReader input = Input;
            if (pending == null) pending = Task.Run(() => input.ReadLine());
            while (!pending.Wait(20))
            {
                System.Windows.Forms.Application.DoEvents();
                if ((queue.Count > 0 && !Busy) || pending == null) return NextLine(queuedOnly, out from);
            }
            string line = pending.Result;
            pending = null;
            return line;
        }

        /// <summary>
        /// Reads the answer to a prompt (the message is written first, the answer echoed). Null means Cancel: the
        /// end of input, "*Cancel*", or a line starting with Ctrl+C ("\x03"; the rest of that line stays queued).
        /// </summary>
        internal static string ReadAnswer(string message)
        {
            Console.Out.Write(message);
            Document from;
            string line = NextLine(false, out from);
            if (line == null) { Console.Out.WriteLine("*Cancel*"); return null; }
            if (line.Length > 0 && line[0] == '\x03')
            {
                if (line.Length > 1) queue.AddFirst(new KeyValuePair<Document, string>(from, line.Substring(1)));
                Console.Out.WriteLine("*Cancel*");
                return null;
            }
            Console.Out.WriteLine(line);
            return line.Trim().Equals("*Cancel*", StringComparison.OrdinalIgnoreCase) ? null : line;
        }

        // ----- running -----

        /// <summary>Runs command lines from the input until it ends.</summary>
        public static void Run()
        {
            Document from;
            string line;
            while ((line = NextLine(false, out from)) != null) Execute(line, from);
        }

        /// <summary>Runs the queued text now (when no command is running), e.g. after code called SendStringToExecute.</summary>
        public static void RunQueued()
        {
            if (Busy) return;
            Document from;
            string line;
            while ((line = NextLine(true, out from)) != null) Execute(line, from);
        }

        /// <summary>
        /// Runs one command line: leading Ctrl+C characters are dropped, a word ends at a space (the rest is the
        /// next input line) and "_" or "." before a name is ignored. Queued text runs in the document it was sent to
        /// (and is dropped when that document has been closed).
        /// </summary>
        public static void Execute(string line, Document from = null)
        {
            line = line.TrimStart('\x03').Trim();
            if (line.Length == 0 || (from != null && from.IsClosed)) return;
            int sp = line.IndexOf(' ');
            if (sp > 0)
            {
                queue.AddFirst(new KeyValuePair<Document, string>(from, line.Substring(sp + 1)));
                line = line.Substring(0, sp);
            }
            if (from != null && !from.IsClosed && Docs.MdiActiveDocument != from) Docs.MdiActiveDocument = from;
            Console.Out.WriteLine("Command: " + line);
            string name = line.TrimStart('_', '.', '\'');
            Action<Document> cmd;
            if (!Commands.TryGetValue(name, out cmd))
            {
                Console.Out.WriteLine("Unknown command \"" + name.ToUpperInvariant() + "\".  Press F1 for help.");
                return;
            }
            Document doc = Docs.MdiActiveDocument;
            if (doc == null) { Console.Out.WriteLine("No drawing is open."); return; }
            Busy = true;
            try { cmd(doc); }
            catch (System.Exception ex)
            {
                if (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
                Console.Out.WriteLine("\nUnhandled exception in " + name.ToUpperInvariant() + ": " + ex.GetType().FullName + ": " + ex.Message);
            }
            finally { Busy = false; }
        }

        // ----- loading -----

        /// <summary>
        /// Loads a plug-in assembly (its folder is searched for what it references), registers its commands and calls
        /// its IExtensionApplication.Initialize; an exception from Initialize is reported and loading goes on.
        /// </summary>
        public static Assembly Load(string path)
        {
            string full = Path.GetFullPath(path.Trim().Replace('\\', Path.DirectorySeparatorChar));
            string dir = Path.GetDirectoryName(full);
            if (!loadedFolders.Contains(dir)) loadedFolders.Add(dir);
            Assembly asm = Assembly.LoadFrom(full);
            Register(asm);
            foreach (ExtensionApplicationAttribute a in asm.GetCustomAttributes(typeof(ExtensionApplicationAttribute), false))
            {
                try { ((IExtensionApplication)Activator.CreateInstance(a.Type)).Initialize(); }
                catch (System.Exception ex)
                {
                    if (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
                    Console.Out.WriteLine("\nException in " + a.Type.FullName + ".Initialize(): " + ex.GetType().FullName + ": " + ex.Message);
                }
            }
            return asm;
        }

        /// <summary>
        /// Registers the [CommandMethod] methods of the assembly: of the classes named by its [CommandClass]
        /// attributes when it has any, else of all its classes. Names are matched in any case; the first wins.
        /// </summary>
        internal static void Register(Assembly asm)
        {
            if (!registered.Add(asm)) return;
            Type[] types = asm.GetCustomAttributes(typeof(CommandClassAttribute), false).Cast<CommandClassAttribute>().Select(a => a.Type).ToArray();
            if (types.Length == 0)
            {
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(t => t != null).ToArray(); }
            }
            foreach (Type t in types)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance))
                    foreach (CommandMethodAttribute a in m.GetCustomAttributes(typeof(CommandMethodAttribute), false))
                        if (!Commands.ContainsKey(a.GlobalName)) Commands[a.GlobalName] = CommandOf(t, m);
        }

        // A command calls a static method, or an instance method on the document's one object of its class, made at
        // the document's first command of that class (a constructor that throws refuses the command).
        static Action<Document> CommandOf(Type t, MethodInfo m)
        {
            return doc =>
            {
                object target = null;
                if (!m.IsStatic && !doc.commandObjects.TryGetValue(t, out target))
                {
                    try { target = Activator.CreateInstance(t); }
                    catch (TargetInvocationException ex)
                    {
                        Console.Out.WriteLine("\n" + (ex.InnerException ?? ex).Message);
                        return;
                    }
                    doc.commandObjects[t] = target;
                }
                m.Invoke(target, null);
            };
        }

        /// <summary>Opens the drawing (or a new one when the path is null or empty) as the active document.</summary>
        public static Document Start(string drawing)
        {
            return string.IsNullOrEmpty(drawing) ? Docs.Add("acadiso.dwt") : Docs.Open(drawing, false);
        }

        // ----- the host's own commands -----

        static void SetVariableCommand(Document d, string name)
        {
            string v = ReadAnswer("Enter new value for " + name + " <" + d.GetVariable(name) + ">: ");
            short s;
            if (v != null && v.Trim().Length > 0 && short.TryParse(v.Trim(), out s)) d.SetVariable(name, s);
        }

        static void QSave(Document d)
        {
            string file = d.Name;
            if (!d.IsNamedDrawing)
            {
                string v = ReadAnswer("Save drawing as <" + Path.GetFullPath(d.Name) + ">: ");
                if (v == null) return;
                file = v.Trim().Length == 0 ? Path.GetFullPath(d.Name) : v.Trim();
            }
            d.Database.SaveAs(file, DwgVersion.Current);
            d.Name = file;
            d.IsNamedDrawing = true;
        }

        static void Zoom(Document d)
        {
            Editor ed = d.Editor;
            string v = ReadAnswer("Specify corner of window, enter a scale factor (nX or nXP), or\n[All/Center/Extents/Previous/Scale/Window] <real time>: ");
            if (v == null || v.Trim().Length == 0) return;
            string k = v.Trim().ToUpperInvariant();
            ViewTableRecord cur = ed.GetCurrentView();
            if (k == "E" || k == "A" || k == "ALL" || k == "EXTENTS")
            {
                d.Database.UpdateExt(true);
                Point3d a = d.Database.Extmin, b = d.Database.Extmax;
                if (a.X > b.X) return;
                ed.SetView(new Point2d(a.X, a.Y), new Point2d(b.X, b.Y));
            }
            else if (k == "P" || k == "PREVIOUS") ed.PreviousView();
            else if (k == "W" || k == "WINDOW" || Editor.ParsePoint(v) != null)
            {
                Point3d? p1 = Editor.ParsePoint(v);
                if (p1 == null) p1 = Editor.ParsePoint(ReadAnswer("Specify first corner: "));
                Point3d? p2 = p1 == null ? null : Editor.ParsePoint(ReadAnswer("Specify opposite corner: "));
                if (p2 == null) return;
                ed.SetView(new Point2d(Math.Min(p1.Value.X, p2.Value.X), Math.Min(p1.Value.Y, p2.Value.Y)),
                           new Point2d(Math.Max(p1.Value.X, p2.Value.X), Math.Max(p1.Value.Y, p2.Value.Y)));
            }
            else if (k == "C" || k == "CENTER")
            {
                Point3d? c = Editor.ParsePoint(ReadAnswer("Specify center point: "));
                double h;
                if (c == null || !double.TryParse(ReadAnswer("Enter magnification or height <" + cur.Height + ">: "), NumberStyles.Float, CultureInfo.InvariantCulture, out h)) return;
                double w = cur.Height > 0 ? cur.Width * h / cur.Height : h;
                ed.SetView(new Point2d(c.Value.X - w / 2, c.Value.Y - h / 2), new Point2d(c.Value.X + w / 2, c.Value.Y + h / 2));
            }
            else
            {
                double f;
                if (!double.TryParse(k.TrimEnd('X', 'P'), NumberStyles.Float, CultureInfo.InvariantCulture, out f) || f <= 0) return;
                ed.SetView(new Point2d(cur.CenterPoint.X - cur.Width / f / 2, cur.CenterPoint.Y - cur.Height / f / 2),
                           new Point2d(cur.CenterPoint.X + cur.Width / f / 2, cur.CenterPoint.Y + cur.Height / f / 2));
            }
        }
    }
}
