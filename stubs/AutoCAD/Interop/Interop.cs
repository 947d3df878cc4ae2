// Stand-in for AutoCAD's COM interop (Autodesk.AutoCAD.Interop). There is no COM here: AcadApplication is a plain
// object over the stand-in's documents, with a window handle, paths, preferences and menu groups, menus and
// toolbars kept in lists. Written from the suite's call sites.
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;

namespace Autodesk.AutoCAD.Interop
{
    public interface AcadApplication
    {
        AcadDocument ActiveDocument { get; }
        AcadApplication Application { get; }
        AcadDocuments Documents { get; }
        int HWND { get; }
        AcadMenuBar MenuBar { get; }
        AcadMenuGroups MenuGroups { get; }
        string Path { get; }
        AcadPreferences Preferences { get; }
        bool Visible { get; set; }
    }
    public interface AcadDocument
    {
        void SendCommand(string command);
        void SetVariable(string name, object value);
        AcadUtility Utility { get; }
    }
    public interface AcadDocuments { AcadDocument Add(object template); int Count { get; } }
    public interface AcadUtility { void Prompt(object message); }
    public interface AcadMenuBar { int Count { get; } }
    public interface AcadMenuGroups { AcadMenuGroup Item(object index); }
    public interface AcadMenuGroup { AcadPopupMenus Menus { get; } AcadToolbars Toolbars { get; } }
    public interface AcadPopupMenus { AcadPopupMenu Add(string menuName); }
    public interface AcadPopupMenu
    {
        AcadPopupMenuItem AddMenuItem(object index, string label, string macro);
        void InsertInMenuBar(object index);
    }
    public interface AcadPopupMenuItem { }
    public interface AcadToolbars { AcadToolbar Add(string toolbarName); }
    public interface AcadToolbar { AcadToolbarItem AddToolbarButton(object index, string name, string helpString, string macro, object flyoutButton); }
    public interface AcadToolbarItem { void SetBitmaps(string smallIconName, string largeIconName); }
    public interface AcadPreferences { AcadPreferencesFiles Files { get; } }
    public interface AcadPreferencesFiles { string SupportPath { get; set; } string DriversPath { get; set; } }

    /// <summary>
    /// The application object. Documents and ActiveDocument are views of Application.DocumentManager; the running
    /// host's object is Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication (what Application returns).
    /// Path is the host's folder; SupportPath and DriversPath start as that folder.
    /// </summary>
    public class AcadApplicationClass : AcadApplication, AcadDocuments, AcadMenuBar, AcadMenuGroups, AcadPreferences, AcadPreferencesFiles
    {
        static int nextHwnd = 0x10000;
        readonly List<MenuGroupObject> groups = new List<MenuGroupObject> { new MenuGroupObject("ACAD") };

        public AcadApplicationClass()
        {
            // HWND is a counter, not a window handle as AutoCAD's is: it is 0x10010 for the first
            // instance and 0x10 more for each one after.
            HWND = nextHwnd += 0x10;
            // Path is the running program's base folder rather than AutoCAD's install folder. The
            // support and driver paths start as that single folder, not as AutoCAD's list of
            // folders.
            Path = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
            SupportPath = Path;
            DriversPath = Path;
        }

        public AcadApplication Application
        {
            get { return (AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication; }
        }
        public AcadDocument ActiveDocument
        {
            get { Document d = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument; return d == null ? null : new DocumentObject(d); }
        }
        public AcadDocuments Documents { get { return this; } }
        public int HWND { get; private set; }
        public string Path { get; private set; }
        /// <summary>
        /// Visible is only stored, and no window shows or hides.
        /// </summary>
        public bool Visible { get; set; }
        public AcadPreferences Preferences { get { return this; } }
        public AcadPreferencesFiles Files { get { return this; } }
        public string SupportPath { get; set; }
        public string DriversPath { get; set; }
        public AcadMenuBar MenuBar { get { return this; } }
        public AcadMenuGroups MenuGroups { get { return this; } }
        /// <summary>The popup menus inserted in the menu bar, in order.</summary>
        public List<AcadPopupMenu> MenuBarMenus { get; } = new List<AcadPopupMenu>();
        public List<MenuGroupObject> Groups { get { return groups; } }

        int AcadMenuBar.Count { get { return MenuBarMenus.Count; } }
        int AcadDocuments.Count { get { return Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.Count; } }
        AcadDocument AcadDocuments.Add(object template)
        {
            return new DocumentObject(Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.Add(template as string));
        }
        AcadMenuGroup AcadMenuGroups.Item(object index)
        {
            // An unknown group name gives null here, whereas AutoCAD's COM collection raises an
            // error.
            if (index is string) return groups.Find(g => string.Equals(g.Name, (string)index, StringComparison.OrdinalIgnoreCase));
            return groups[Convert.ToInt32(index)];
        }

        public class MenuGroupObject : AcadMenuGroup, AcadPopupMenus, AcadToolbars
        {
            public MenuGroupObject(string name) { Name = name; }
            public string Name { get; private set; }
            public List<PopupMenuObject> PopupMenus { get; } = new List<PopupMenuObject>();
            public List<ToolbarObject> ToolbarList { get; } = new List<ToolbarObject>();
            public AcadPopupMenus Menus { get { return this; } }
            public AcadToolbars Toolbars { get { return this; } }
            public AcadPopupMenu Add(string menuName) { var m = new PopupMenuObject(menuName); PopupMenus.Add(m); return m; }
            AcadToolbar AcadToolbars.Add(string toolbarName) { var t = new ToolbarObject(toolbarName); ToolbarList.Add(t); return t; }
        }

        public class MenuItemObject : AcadPopupMenuItem, AcadToolbarItem
        {
            public string Label, Macro, HelpString, SmallIcon, LargeIcon;
            public void SetBitmaps(string smallIconName, string largeIconName) { SmallIcon = smallIconName; LargeIcon = largeIconName; }
        }

        public class PopupMenuObject : AcadPopupMenu
        {
            public PopupMenuObject(string name) { Name = name; }
            public string Name { get; private set; }
            public List<MenuItemObject> Items { get; } = new List<MenuItemObject>();
            public AcadPopupMenuItem AddMenuItem(object index, string label, string macro)
            {
                var i = new MenuItemObject { Label = label, Macro = macro };
                Items.Insert(Math.Min(Math.Max(Convert.ToInt32(index), 0), Items.Count), i);
                return i;
            }
            public void InsertInMenuBar(object index)
            {
                var bar = ((AcadApplicationClass)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication).MenuBarMenus;
                bar.Remove(this);
                bar.Insert(Math.Min(Math.Max(Convert.ToInt32(index), 0), bar.Count), this);
            }
        }

        public class ToolbarObject : AcadToolbar
        {
            public ToolbarObject(string name) { Name = name; }
            public string Name { get; private set; }
            public List<MenuItemObject> Buttons { get; } = new List<MenuItemObject>();
            public AcadToolbarItem AddToolbarButton(object index, string name, string helpString, string macro, object flyoutButton)
            {
                var i = new MenuItemObject { Label = name, HelpString = helpString, Macro = macro };
                Buttons.Insert(Math.Min(Math.Max(Convert.ToInt32(index), 0), Buttons.Count), i);
                return i;
            }
        }

        /// <summary>A document as COM sees it: SendCommand runs the text on the command line at once.</summary>
        class DocumentObject : AcadDocument, AcadUtility
        {
            readonly Document doc;
            public DocumentObject(Document doc) { this.doc = doc; }
            public void SendCommand(string command) { doc.SendStringToExecute(command, true, false, true); CommandLine.RunQueued(); }
            public void SetVariable(string name, object value) { doc.SetVariable(name, value); }
            public AcadUtility Utility { get { return this; } }
            /// <summary>
            /// Prompt writes to standard output with no newline added, whereas AutoCAD shows the
            /// text on its command line.
            /// </summary>
            public void Prompt(object message) { Console.Out.Write(message); }
            public override bool Equals(object obj) { return obj is DocumentObject o && o.doc == doc; }
            public override int GetHashCode() { return doc.GetHashCode(); }
        }
    }
}
