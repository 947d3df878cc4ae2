// Stand-in for AutoCAD's SelectionFilter (Autodesk.AutoCAD.EditorInput): DXF group codes tested against an entity.
// 0 type name, 2 block name, 8 layer, 1001 application with XData (names in any case, comma lists and wildcards
// * ? # @ [..] ~), 62 colour index; -4 "<or"/"<and"/"<not"/"<xor" groups; the list as a whole is an AND.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.EditorInput
{
    public class SelectionFilter
    {
        readonly TypedValue[] values;
        public SelectionFilter(TypedValue[] value) { values = value ?? new TypedValue[0]; }

        internal bool Matches(Entity e)
        {
            int i = 0;
            bool all = true;
            while (i < values.Length) all &= Item(e, ref i);
            return all;
        }

        // Tests the item at i (a value or a whole group) and moves i past it.
        bool Item(Entity e, ref int i)
        {
            TypedValue tv = values[i++];
            if (tv.TypeCode != -4) return Test(e, tv);
            string op = Convert.ToString(tv.Value).Trim().ToUpperInvariant();
            if (!op.StartsWith("<")) throw new ArgumentException("Bad filter operator " + op);
            string name = op.Substring(1), end = name + ">";
            var results = new List<bool>();
            while (i < values.Length && !(values[i].TypeCode == -4 && Convert.ToString(values[i].Value).Trim().ToUpperInvariant() == end))
                results.Add(Item(e, ref i));
            if (i >= values.Length) throw new ArgumentException("Unclosed filter group " + op);
            i++;
            switch (name)
            {
                case "OR": return results.Any(r => r);
                case "AND": return results.All(r => r);
                // All operands are ANDed and the result negated here, whereas AutoCAD's NOT group
                // takes a single operand.
                case "NOT": return !results.All(r => r);
                case "XOR": return results.Count(r => r) == 1;
                default: throw new ArgumentException("Bad filter operator " + op);
            }
        }

        static bool Test(Entity e, TypedValue tv)
        {
            string s = Convert.ToString(tv.Value);
            switch (tv.TypeCode)
            {
                case 0: return Wild(e.DxfName, s);
                case 2: return e is BlockReference && Wild(((BlockReference)e).Name, s);
                case 8: return Wild(e.Layer, s);
                case 62: return !(tv.Value is string) && e.ColorIndex == Convert.ToInt32(tv.Value); // a colour given as text matches nothing
                case 1001: return e.XDataApps.Any(a => Wild(a, s));
                // Any other group code matches nothing in this stub, whereas AutoCAD filters on
                // the property that code names.
                default: return false;
            }
        }

        /// <summary>AutoCAD-style wildcard match in any case: comma-separated patterns, ~ negates one.</summary>
        internal static bool Wild(string value, string patterns)
        {
            value = value ?? "";
            foreach (string pat in (patterns ?? "").Split(','))
            {
                bool neg = pat.StartsWith("~");
                var rx = new StringBuilder("^");
                string p = neg ? pat.Substring(1) : pat;
                // A '.' stays literal here, whereas AutoCAD's wildcard '.' matches any character
                // that is not a letter or digit.
                for (int i = 0; i < p.Length; i++)
                {
                    char c = p[i];
                    if (c == '`' && i + 1 < p.Length) rx.Append(Regex.Escape(p[++i].ToString()));
                    else if (c == '*') rx.Append(".*");
                    else if (c == '?') rx.Append('.');
                    else if (c == '#') rx.Append("[0-9]");
                    else if (c == '@') rx.Append("[A-Za-z]");
                    else if (c == '[') { int j = p.IndexOf(']', i); if (j < 0) rx.Append(@"\["); else { rx.Append('[').Append(p.Substring(i + 1, j - i - 1).Replace("~", "^")).Append(']'); i = j; } }
                    else rx.Append(Regex.Escape(c.ToString()));
                }
                bool m = Regex.IsMatch(value, rx.Append('$').ToString(), RegexOptions.IgnoreCase);
                if (m != neg) return true;
            }
            return false;
        }
    }
}
