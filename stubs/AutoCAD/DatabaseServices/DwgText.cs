// The AutoCAD stand-in's own drawing file: plain text, one object per line ("KIND key=value ..."); it reads no real
// DWG. Described with an example in the README (notes/acdb.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    internal static class DwgText
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static string N(double d) => d.ToString("R", Inv);
        static string Deg(double r) => N(Math.Round(r * 180 / Math.PI, 10));
        static string P(Point3d p) => N(p.X) + "," + N(p.Y) + "," + N(p.Z);
        static string Q(string s) => "\"" + (s ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "\\r") + "\"";

        // ---------------- save ----------------
        public static void Save(Database db, string fileName)
        {
            var sb = new StringBuilder("# AutoCAD stand-in drawing: one object per line\n");
            // Layers keep only name, colour and the off, frozen and locked flags here; a real
            // layer record also carries a linetype, a lineweight and more, and none of that
            // reaches the file.
            foreach (var r in db.Table(db.LayerTableId).Records.Cast<LayerTableRecord>())
                sb.Append("LAYER").Append(H(r)).Append(" name=").Append(Q(r.Name)).Append(" color=").Append(r.color)
                  .Append(" off=").Append(r.IsOff ? 1 : 0).Append(" frozen=").Append(r.IsFrozen ? 1 : 0).Append(" locked=").Append(r.IsLocked ? 1 : 0).Append('\n');
            // A linetype keeps only its name and description, so its dash pattern is lost, unlike
            // a real linetype record, which stores one.
            foreach (var r in db.Table(db.LinetypeTableId).Records.Cast<LinetypeTableRecord>())
                sb.Append("LTYPE").Append(H(r)).Append(" name=").Append(Q(r.Name)).Append(" desc=").Append(Q(r.AsciiDescription)).Append('\n');
            foreach (var r in db.Table(db.TextStyleTableId).Records.Cast<TextStyleTableRecord>())
                sb.Append("STYLE").Append(H(r)).Append(" name=").Append(Q(r.Name)).Append(" font=").Append(Q(r.FileName)).Append(" bigfont=").Append(Q(r.BigFontFileName))
                  .Append(" typeface=").Append(Q(r.Font.TypeFace)).Append(" xscale=").Append(N(r.XScale)).Append(" size=").Append(N(r.TextSize)).Append('\n');
            foreach (var r in db.Table(db.RegAppTableId).Records)
                sb.Append("APPID").Append(H(r)).Append(" name=").Append(Q(r.Name)).Append('\n');
            // Dimension styles are saved by name alone, without the dimension variables a real
            // dimension style record holds.
            foreach (var r in db.Table(db.DimStyleTableId).Records)
                sb.Append("DIMSTYLE").Append(H(r)).Append(" name=").Append(Q(r.Name)).Append('\n');
            sb.Append("SET clayer=").Append(Q((db.Clayer.Obj as SymbolTableRecord)?.Name)).Append(" textstyle=").Append(Q((db.Textstyle.Obj as SymbolTableRecord)?.Name)).Append('\n');
            var ms = (BlockTableRecord)db.ModelSpaceId.Obj;
            foreach (var b in db.Table(db.BlockTableId).Records.Cast<BlockTableRecord>().Where(b => b != ms))
            {
                if (b.IsLayout && !b.Entities.Any()) continue;
                sb.Append("BLOCK").Append(H(b)).Append(" name=").Append(Q(b.Name)).Append(" base=").Append(P(b.Origin)).Append('\n');
                Extra(sb, b);
                foreach (var e in b.Entities) Ent(sb, e);
                sb.Append("ENDBLOCK\n");
            }
            foreach (var e in ms.Entities) Ent(sb, e);
            File.WriteAllText(fileName, sb.ToString(), new UTF8Encoding(false));
        }

        static string H(DBObject o) => " handle=" + o.handle.ToString("X");

        static void Ent(StringBuilder sb, Entity e)
        {
            sb.Append(e.DxfName).Append(H(e)).Append(" layer=").Append(Q(e.Layer)).Append(" color=").Append(e.color);
            if (e.linetype != "ByLayer") sb.Append(" ltype=").Append(Q(e.linetype));
            switch (e)
            {
                case Line l: sb.Append(" start=").Append(P(l.s)).Append(" end=").Append(P(l.e)); break;
                case Circle c: sb.Append(" center=").Append(P(c.Center)).Append(" radius=").Append(N(c.Radius)); break;
                case Arc a: sb.Append(" center=").Append(P(a.Center)).Append(" radius=").Append(N(a.Radius)).Append(" start=").Append(Deg(a.StartAngle)).Append(" end=").Append(Deg(a.EndAngle)); break;
                case Polyline pl:
                    sb.Append(" closed=").Append(pl.Closed ? 1 : 0).Append(" elevation=").Append(N(pl.Elevation)).Append(" vertices=")
                      .Append(string.Join(";", pl.v.Select(v => N(v.P.X) + "," + N(v.P.Y) + "," + N(v.Bulge) + (v.StartWidth != 0 || v.EndWidth != 0 ? "," + N(v.StartWidth) + "," + N(v.EndWidth) : ""))));
                    break;
                case DBText t:
                    if (t is AttributeDefinition ad) sb.Append(" tag=").Append(Q(ad.Tag)).Append(" prompt=").Append(Q(ad.Prompt)).Append(" invisible=").Append(ad.Invisible ? 1 : 0).Append(" constant=").Append(ad.Constant ? 1 : 0);
                    if (t is AttributeReference ar) sb.Append(" tag=").Append(Q(ar.Tag)).Append(" invisible=").Append(ar.Invisible ? 1 : 0);
                    sb.Append(" pos=").Append(P(t.pos)).Append(" align=").Append(P(t.align)).Append(" height=").Append(N(t.Height)).Append(" width=").Append(N(t.WidthFactor))
                      .Append(" rot=").Append(Deg(t.Rotation)).Append(" oblique=").Append(Deg(t.Oblique)).Append(" h=").Append(t.HorizontalMode.ToString().Substring(4).ToLowerInvariant())
                      .Append(" v=").Append(t.VerticalMode.ToString().Substring(4).ToLowerInvariant()).Append(" style=").Append(Q((t.style.Obj as SymbolTableRecord)?.Name)).Append(" text=").Append(Q(t.TextString));
                    break;
                case MText m:
                    sb.Append(" pos=").Append(P(m.Location)).Append(" height=").Append(N(m.TextHeight)).Append(" width=").Append(N(m.Width)).Append(" rot=").Append(Deg(m.Rotation))
                      .Append(" attach=").Append(m.Attachment).Append(" style=").Append(Q((m.style.Obj as SymbolTableRecord)?.Name)).Append(" text=").Append(Q(m.Contents));
                    break;
                case BlockReference br:
                    sb.Append(" name=").Append(Q(br.Name)).Append(" pos=").Append(P(br.Position)).Append(" rot=").Append(Deg(br.Rotation))
                      .Append(" scale=").Append(N(br.ScaleFactors.X)).Append(',').Append(N(br.ScaleFactors.Y)).Append(',').Append(N(br.ScaleFactors.Z));
                    break;
                case RasterImage ri:
                    var o = ri.Orientation;
                    sb.Append(" file=").Append(Q((ri.ImageDefId.Obj as RasterImageDef)?.SourceFileName)).Append(" origin=").Append(P(o.Origin))
                      .Append(" u=").Append(P(Point3d.Origin + o.Xaxis)).Append(" v=").Append(P(Point3d.Origin + o.Yaxis));
                    break;
            }
            sb.Append('\n');
            Extra(sb, e);
            if (e is BlockReference b2) foreach (var a in b2.Attributes) Ent(sb, a);
        }

        // XData and extension-dictionary Xrecords of an object, on the lines after it.
        static void Extra(StringBuilder sb, DBObject o)
        {
            List<TypedValue> g = null;
            foreach (var tv in o.xdata.Concat(new[] { new TypedValue(1001, null) }))
            {
                if (tv.TypeCode == 1001)
                {
                    if (g != null) { sb.Append("  XDATA app=").Append(Q((string)g[0].Value)); Values(sb, g.Skip(1)); sb.Append('\n'); }
                    g = new List<TypedValue>();
                }
                g?.Add(tv);
            }
            if (o.extDict.Obj is DBDictionary d)
                foreach (var en in d.entries.Where(x => !x.Value.IsErased && x.Value.Obj is Xrecord))
                { sb.Append("  XRECORD key=").Append(Q(en.Key)); Values(sb, ((Xrecord)en.Value.Obj).data); sb.Append('\n'); }
        }

        static void Values(StringBuilder sb, IEnumerable<TypedValue> vals)
        {
            foreach (var tv in vals)
            {
                sb.Append(' ').Append(tv.TypeCode).Append('=');
                switch (tv.Value)
                {
                    case Point3d p: sb.Append(P(p)); break;
                    case string s: sb.Append(Q(s)); break;
                    case double d: sb.Append(N(d)); break;
                    case short _: case int _: case long _: sb.Append(Convert.ToString(tv.Value, Inv)); break;
                    case bool bo: sb.Append(bo ? 1 : 0); break;
                    case null: sb.Append("\"\""); break;
                    default: sb.Append(Q(Convert.ToString(tv.Value, Inv))); break;
                }
            }
        }

        // ---------------- read ----------------
        public static void Read(Database db, string fileName)
        {
            var ms = (BlockTableRecord)db.ModelSpaceId.Obj;
            BlockTableRecord cur = ms;
            DBObject last = null; BlockReference lastRef = null;
            int no = 0;
            var lines = File.ReadAllLines(fileName);
            // objects the file gives no handle get one above every handle it names
            foreach (System.Text.RegularExpressions.Match mh in System.Text.RegularExpressions.Regex.Matches(string.Join("\n", lines), @"\shandle=([0-9A-Fa-f]+)"))
                db.nextHandle = Math.Max(db.nextHandle, long.Parse(mh.Groups[1].Value, NumberStyles.HexNumber) + 1);
            foreach (var raw in lines)
            {
                no++;
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                List<KeyValuePair<string, string>> kv;
                string kind;
                try { kind = Parse(line, out kv); }
                catch (FormatException ex) { throw new InvalidDataException(fileName + ":" + no + ": " + ex.Message); }
                string S(string k, string def = null) => kv.LastOrDefault(x => x.Key == k).Value ?? def;
                double D(string k, double def = 0) => S(k) == null ? def : double.Parse(S(k), Inv);
                double A(string k) => D(k) * Math.PI / 180;
                Point3d Pt(string k) => S(k) == null ? Point3d.Origin : ParsePt(S(k));
                long hd = S("handle") == null ? 0 : long.Parse(S("handle"), NumberStyles.HexNumber);
                Entity e = null;
                switch (kind)
                {
                    case "LAYER":
                        var lt = (LayerTableRecord)Rec(db, db.LayerTableId, S("name"), () => new LayerTableRecord(), hd);
                        lt.color = (short)D("color", 7); lt.IsOff = S("off") == "1"; lt.IsFrozen = S("frozen") == "1"; lt.IsLocked = S("locked") == "1";
                        continue;
                    case "LTYPE": ((LinetypeTableRecord)Rec(db, db.LinetypeTableId, S("name"), () => new LinetypeTableRecord(), hd)).AsciiDescription = S("desc", ""); continue;
                    case "STYLE":
                        var ts = (TextStyleTableRecord)Rec(db, db.TextStyleTableId, S("name"), () => new TextStyleTableRecord(), hd);
                        ts.FileName = S("font", ""); ts.BigFontFileName = S("bigfont", ""); ts.XScale = D("xscale", 1); ts.TextSize = D("size");
                        if (!string.IsNullOrEmpty(S("typeface"))) ts.Font = new Autodesk.AutoCAD.GraphicsInterface.FontDescriptor(S("typeface"), false, false, 0, 0);
                        continue;
                    case "APPID": Rec(db, db.RegAppTableId, S("name"), () => new RegAppTableRecord(), hd); continue;
                    case "DIMSTYLE": Rec(db, db.DimStyleTableId, S("name"), () => new DimStyleTableRecord(), hd); continue;
                    case "SET":
                        if (S("clayer") != null) db.Clayer = Rec(db, db.LayerTableId, S("clayer"), () => new LayerTableRecord(), 0).ObjectId;
                        if (S("textstyle") != null) db.Textstyle = Rec(db, db.TextStyleTableId, S("textstyle"), () => new TextStyleTableRecord(), 0).ObjectId;
                        continue;
                    case "BLOCK":
                        cur = (BlockTableRecord)Rec(db, db.BlockTableId, S("name"), () => new BlockTableRecord(), hd);
                        cur.Origin = Pt("base"); last = cur; lastRef = null;
                        continue;
                    case "ENDBLOCK": cur = ms; last = null; lastRef = null; continue;
                    case "XDATA":
                        if (last == null) throw new InvalidDataException(fileName + ":" + no + ": XDATA follows no object");
                        Rec(db, db.RegAppTableId, S("app"), () => new RegAppTableRecord(), 0);
                        last.xdata.Add(new TypedValue(1001, S("app")));
                        last.xdata.AddRange(Typed(kv));
                        continue;
                    case "XRECORD":
                        if (last == null) throw new InvalidDataException(fileName + ":" + no + ": XRECORD follows no object");
                        last.CreateExtensionDictionary();
                        ((DBDictionary)last.extDict.Obj).SetAt(S("key"), new Xrecord { data = Typed(kv).ToList() });
                        continue;
                    case "LINE": e = new Line(Pt("start"), Pt("end")); break;
                    case "CIRCLE": e = new Circle { Center = Pt("center"), Radius = D("radius") }; break;
                    case "ARC": e = new Arc(Pt("center"), D("radius"), A("start"), A("end")); break;
                    case "LWPOLYLINE":
                        var pl = new Polyline { Closed = S("closed") == "1", Elevation = D("elevation") };
                        foreach (var vs in (S("vertices") ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            var n = vs.Split(',').Select(x => double.Parse(x, Inv)).ToArray();
                            pl.AddVertexAt(pl.NumberOfVertices, new Point2d(n[0], n[1]), n.Length > 2 ? n[2] : 0, n.Length > 4 ? n[3] : 0, n.Length > 4 ? n[4] : 0);
                        }
                        e = pl; break;
                    case "TEXT": case "ATTDEF": case "ATTRIB":
                        DBText t = kind == "TEXT" ? new DBText() : kind == "ATTDEF" ? (DBText)new AttributeDefinition { Tag = S("tag", ""), Prompt = S("prompt", ""), Invisible = S("invisible") == "1", Constant = S("constant") == "1" }
                            : new AttributeReference { Tag = S("tag", ""), Invisible = S("invisible") == "1" };
                        t.pos = Pt("pos"); t.align = S("align") == null ? t.pos : Pt("align"); t.Height = D("height", 2.5); t.WidthFactor = D("width", 1);
                        t.Rotation = A("rot"); t.Oblique = A("oblique"); t.TextString = S("text", "");
                        t.HorizontalMode = (TextHorizontalMode)Enum.Parse(typeof(TextHorizontalMode), "Text" + S("h", "left"), true);
                        t.VerticalMode = (TextVerticalMode)Enum.Parse(typeof(TextVerticalMode), "Text" + S("v", "base"), true);
                        if (S("style") != null) t.style = Rec(db, db.TextStyleTableId, S("style"), () => new TextStyleTableRecord(), 0).ObjectId;
                        e = t; break;
                    case "MTEXT":
                        var m = new MText { Location = Pt("pos"), TextHeight = D("height", 2.5), Width = D("width"), Rotation = A("rot"), Attachment = (int)D("attach", 1), Contents = S("text", "") };
                        if (S("style") != null) m.style = Rec(db, db.TextStyleTableId, S("style"), () => new TextStyleTableRecord(), 0).ObjectId;
                        e = m; break;
                    case "INSERT":
                        var bt = Rec(db, db.BlockTableId, S("name"), () => new BlockTableRecord(), 0).ObjectId;
                        var sc = (S("scale") ?? "1").Split(',').Select(x => double.Parse(x, Inv)).ToArray();
                        e = new BlockReference(Pt("pos"), bt) { Rotation = A("rot"), ScaleFactors = sc.Length >= 3 ? new Scale3d(sc[0], sc[1], sc[2]) : new Scale3d(sc[0]) };
                        break;
                    // A HATCH line gives an empty Hatch with only the shared layer, colour and
                    // linetype, and Ent writes no boundary for one either, whereas a real drawing
                    // keeps a hatch's loops and pattern.
                    case "HATCH": e = new Hatch(); break;
                    case "IMAGE":
                        var def = new RasterImageDef { SourceFileName = S("file", "") };
                        var dict = (DBDictionary)RasterImageDef.CreateImageDictionary(db).Obj;
                        dict.SetAt(Path.GetFileNameWithoutExtension(def.SourceFileName) + "_" + (dict.Count + 1), def);
                        e = new RasterImage { ImageDefId = def.ObjectId, Orientation = new CoordinateSystem3d(Pt("origin"), Pt("u").GetAsVector(), Pt("v").GetAsVector()) };
                        break;
                    default: throw new InvalidDataException(fileName + ":" + no + ": unknown object " + kind);
                }
                var layer = S("layer", "0");
                Rec(db, db.LayerTableId, layer, () => new LayerTableRecord(), 0);
                e.layer = layer; e.color = (short)D("color", 256); e.linetype = S("ltype", "ByLayer");
                if (e is AttributeReference ar)
                {
                    if (lastRef == null) throw new InvalidDataException(fileName + ":" + no + ": ATTRIB follows no INSERT");
                    db.AddObject(ar, lastRef.ObjectId, hd); lastRef.atts.Add(ar.ObjectId);
                }
                else
                {
                    db.AddObject(e, cur.ObjectId, hd); cur.ents.Add(e.ObjectId);
                    lastRef = e as BlockReference;
                }
                last = e;
            }
        }

        // The named record of a table, made when missing.
        static SymbolTableRecord Rec(Database db, ObjectId tableId, string name, Func<SymbolTableRecord> make, long handle)
        {
            var t = db.Table(tableId);
            var id = t.Find(name);
            if (!id.IsNull) return (SymbolTableRecord)id.Obj;
            var r = make(); r.name = name;
            db.AddObject(r, tableId, handle); t.recs.Add(r.ObjectId);
            return r;
        }

        static IEnumerable<TypedValue> Typed(List<KeyValuePair<string, string>> kv)
        {
            foreach (var p in kv)
            {
                if (!int.TryParse(p.Key, NumberStyles.Integer, Inv, out int code)) continue;
                yield return new TypedValue(code, Value(code, p.Value));
            }
        }

        static object Value(int c, string s)
        {
            if ((c >= 10 && c <= 18) || (c >= 1010 && c <= 1013)) return ParsePt(s);
            if ((c >= 38 && c <= 59) || (c >= 110 && c <= 149) || (c >= 210 && c <= 239) || (c >= 460 && c <= 469) || (c >= 1040 && c <= 1042)) return double.Parse(s, Inv);
            if ((c >= 60 && c <= 79) || (c >= 170 && c <= 179) || (c >= 270 && c <= 289) || (c >= 370 && c <= 389) || (c >= 400 && c <= 409) || c == 1070) return short.Parse(s, Inv);
            if ((c >= 90 && c <= 99) || (c >= 420 && c <= 429) || (c >= 440 && c <= 449) || c == 1071) return int.Parse(s, Inv);
            if (c >= 290 && c <= 299) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
            return s;
        }

        static Point3d ParsePt(string s)
        {
            var n = s.Split(',').Select(x => double.Parse(x.Trim(), Inv)).ToArray();
            if (n.Length < 2) throw new FormatException("not a point: " + s);
            return new Point3d(n[0], n[1], n.Length > 2 ? n[2] : 0);
        }

        // KIND key=value key="quoted \" value" ...
        static string Parse(string line, out List<KeyValuePair<string, string>> kv)
        {
            kv = new List<KeyValuePair<string, string>>();
            int i = 0;
            string Word() { int st = i; while (i < line.Length && !char.IsWhiteSpace(line[i]) && line[i] != '=') i++; return line.Substring(st, i - st); }
            string kind = Word().ToUpperInvariant();
            while (true)
            {
                while (i < line.Length && char.IsWhiteSpace(line[i])) i++;
                if (i >= line.Length) break;
                string key = Word().ToLowerInvariant();
                if (i >= line.Length || line[i] != '=') throw new FormatException("expected key=value at " + key);
                i++;
                string val;
                if (i < line.Length && line[i] == '"')
                {
                    var sb = new StringBuilder(); i++;
                    while (i < line.Length && line[i] != '"')
                    {
                        if (line[i] == '\\' && i + 1 < line.Length) { i++; sb.Append(line[i] == 'n' ? '\n' : line[i] == 'r' ? '\r' : line[i]); }
                        else sb.Append(line[i]);
                        i++;
                    }
                    if (i >= line.Length) throw new FormatException("unclosed quote");
                    i++; val = sb.ToString();
                }
                else { int st = i; while (i < line.Length && !char.IsWhiteSpace(line[i])) i++; val = line.Substring(st, i - st); }
                kv.Add(new KeyValuePair<string, string>(key, val));
            }
            return kind;
        }
    }
}
