// Stand-in for AutoCAD's Autodesk.AutoCAD.Customization: a CUI section kept in memory (menu group, macro groups and
// macros, double-click actions). SaveAs writes it as plain text lines. Written from the suite's call sites.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Autodesk.AutoCAD.Customization
{
    /// <summary>
    /// AutoCAD's CustomizationSection saves a CUIx package and can load one back. This stub never
    /// reads a file: the constructor only records the name, and the double-click actions start as
    /// eight fixed DXF names with no macro set.
    /// </summary>
    public enum MacroType { Any, PlainText }

    public class CustomizationSection
    {
        public CustomizationSection(string fileName, string menuGroupName)
        {
            FileName = fileName;
            MenuGroup = new MenuGroup(menuGroupName);
        }
        internal string FileName { get; private set; }
        public MenuGroup MenuGroup { get; private set; }

        public MenuMacro FindMenuMacro(string macroName)
        {
            foreach (MacroGroup g in MenuGroup.MacroGroups)
                foreach (MenuMacro m in g.Macros) if (m.Name == macroName) return m;
            return null;
        }

        public bool SaveAs(string fileName)
        {
            var lines = new List<string> { "MENUGROUP " + MenuGroup.Name };
            foreach (MacroGroup g in MenuGroup.MacroGroups)
                foreach (MenuMacro m in g.Macros) lines.Add("MACRO " + g.Name + "|" + m.Name + "|" + m.ElementID + "|" + m.macro.Command);
            foreach (DoubleClickAction a in MenuGroup.DoubleClickActions) lines.Add("DBLCLICK " + a.DxfName + "|" + a.DoubleClickCmd.MacroID);
            File.WriteAllLines(fileName, lines.ToArray());
            FileName = fileName;
            return true;
        }
    }

    public class MenuGroup
    {
        public MenuGroup(string name)
        {
            Name = name;
            foreach (string dxf in new[] { "ATTBLOCKREF", "ATTDYNBLOCKREF", "INSERT", "TEXT", "MTEXT", "ATTDEF", "LWPOLYLINE", "HATCH" })
                DoubleClickActions.Add(new DoubleClickAction { DxfName = dxf, DoubleClickCmd = new DoubleClickCmd() });
        }
        internal string Name { get; private set; }
        internal List<MacroGroup> MacroGroups { get; } = new List<MacroGroup>();
        public DoubleClickActionCollection DoubleClickActions { get; } = new DoubleClickActionCollection();
        public MacroGroup FindMacroGroup(string name) { return MacroGroups.Find(g => g.Name == name); }
    }

    public class MacroGroup
    {
        public MacroGroup(string name, MenuGroup parent) { Name = name; parent.MacroGroups.Add(this); }
        internal string Name { get; private set; }
        internal List<MenuMacro> Macros { get; } = new List<MenuMacro>();
    }

    public class MenuMacro
    {
        public MenuMacro(MacroGroup parent, string name, string command, string tag, MacroType type)
        { Name = name; macro = new Macro { Command = command }; ElementID = tag; Type = type; parent.Macros.Add(this); }
        internal string Name { get; private set; }
        public Macro macro { get; private set; }
        internal string ElementID { get; private set; }
        internal MacroType Type { get; private set; }
    }

    public class Macro { public string Command { get; set; } }

    public class DoubleClickCmd { public string MacroID { get; set; } }

    public class DoubleClickAction
    {
        public string DxfName { get; internal set; }
        public DoubleClickCmd DoubleClickCmd { get; internal set; }
    }

    public class DoubleClickActionCollection : IEnumerable
    {
        readonly List<DoubleClickAction> items = new List<DoubleClickAction>();
        internal void Add(DoubleClickAction a) { items.Add(a); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }
}
