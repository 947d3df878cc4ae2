// Stand-in for AutoCAD's symbol tables, dictionaries, Xrecords, layouts and plot settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract class SymbolTable : DBObject, IEnumerable
    {
        internal List<ObjectId> recs = new List<ObjectId>();
        internal IEnumerable<SymbolTableRecord> Records => recs.Select(i => i.Obj as SymbolTableRecord).Where(r => r != null && !r.erased);
        /// <summary>
        /// Erased records are skipped here, so a name whose record was erased counts as free; in
        /// AutoCAD, Has and the indexer can still find an erased record under that name.
        /// </summary>
        internal ObjectId Find(string name) =>
            Records.FirstOrDefault(r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase))?.ObjectId ?? ObjectId.Null;
        public bool Has(string key) => !Find(key).IsNull;
        /// <summary>
        /// A missing name throws InvalidOperationException in this stub, whereas AutoCAD throws its
        /// own Runtime.Exception with eKeyNotFound. The other errors this stub raises use
        /// InvalidOperationException in the same way.
        /// </summary>
        public ObjectId this[string key] { get { var id = Find(key); if (id.IsNull) throw new InvalidOperationException("eKeyNotFound: " + key); return id; } }
        public ObjectId Add(SymbolTableRecord value)
        {
            // a table that a transaction opened for read takes no new record
            if (!writeEnabled) throw new InvalidOperationException("eNotOpenForWrite");
            return AddRecord(value);
        }
        internal ObjectId AddRecord(SymbolTableRecord value)
        {
            if (db == null) throw new InvalidOperationException("eNoDatabase");
            if (string.IsNullOrEmpty(value.Name) || Has(value.Name)) throw new InvalidOperationException("eDuplicateRecordName: " + value.Name);
            Touch();
            var id = db.AddObject(value, ObjectId);
            recs.Add(id);
            return id;
        }
        public IEnumerator GetEnumerator() => Records.Select(r => r.ObjectId).ToList().GetEnumerator();
    }

    public abstract class SymbolTableRecord : DBObject
    {
        internal string name;
        /// <summary>
        /// The setter works whatever the open mode, unlike AutoCAD, which throws eNotOpenForWrite
        /// on a record opened for read.
        /// </summary>
        public string Name { get => name; set { Touch(); name = value; } }
    }

    public sealed class BlockTable : SymbolTable { internal override string DxfName => "BLOCK_RECORD"; }
    public sealed class LayerTable : SymbolTable { }
    public sealed class TextStyleTable : SymbolTable { }
    public sealed class LinetypeTable : SymbolTable { }
    public sealed class RegAppTable : SymbolTable { }
    public sealed class DimStyleTable : SymbolTable { }

    public sealed class BlockTableRecord : SymbolTableRecord, IEnumerable
    {
        public const string ModelSpace = "*Model_Space";
        public const string PaperSpace = "*Paper_Space";
        internal List<ObjectId> ents = new List<ObjectId>();
        internal ObjectId layoutId;
        public Point3d Origin { get; set; }
        public ObjectId LayoutId => layoutId;
        internal bool IsLayout => !layoutId.IsNull;
        internal IEnumerable<Entity> Entities => ents.Select(i => i.Obj as Entity).Where(e => e != null && !e.erased);
        public ObjectId AppendEntity(Entity entity)
        {
            if (db == null) throw new InvalidOperationException("eNoDatabase");
            Touch();
            var id = db.AddObject(entity, ObjectId);
            ents.Add(id);
            return id;
        }
        public IEnumerator GetEnumerator() => Entities.Select(e => e.ObjectId).ToList().GetEnumerator();
    }

    public sealed class LayerTableRecord : SymbolTableRecord
    {
        internal short color = 7;
        /// <summary>
        /// Only the colour index is stored, so a true colour set on a layer comes back as a ByAci
        /// colour with that index, unlike AutoCAD, which keeps the true colour.
        /// </summary>
        public Color Color { get => Color.FromColorIndex(ColorMethod.ByAci, color); set { Touch(); color = value.ColorIndex; } }
        public bool IsFrozen { get; set; }
        public bool IsLocked { get; set; }
        public bool IsOff { get; set; }
        internal override string DxfName => "LAYER";
    }

    public sealed class LinetypeTableRecord : SymbolTableRecord
    {
        internal string AsciiDescription { get; set; } = "";
        internal override string DxfName => "LTYPE";
    }

    public sealed class RegAppTableRecord : SymbolTableRecord { internal override string DxfName => "APPID"; }

    public sealed class TextStyleTableRecord : SymbolTableRecord
    {
        public string FileName { get; set; } = "";
        public string BigFontFileName { get; set; } = "";
        public Autodesk.AutoCAD.GraphicsInterface.FontDescriptor Font { get; set; }
        public double TextSize { get; set; }
        public double XScale { get; set; } = 1;
        internal override string DxfName => "STYLE";
    }

    public sealed class DimStyleTableRecord : SymbolTableRecord
    {
        public int Dimaltd { get; set; } = 2;
        public double Dimaltf { get; set; } = 25.4;
        public int Dimalttd { get; set; } = 2;
        public double Dimasz { get; set; } = 0.18;
        public double Dimcen { get; set; } = 0.09;
        public int Dimdec { get; set; } = 4;
        public double Dimdli { get; set; } = 0.38;
        public char Dimdsep { get; set; } = '.';
        public double Dimexe { get; set; } = 0.18;
        public double Dimexo { get; set; } = 0.0625;
        public double Dimgap { get; set; } = 0.09;
        public int Dimtad { get; set; }
        public int Dimtdec { get; set; } = 4;
        public bool Dimtih { get; set; } = true;
        public bool Dimtofl { get; set; }
        public bool Dimtoh { get; set; } = true;
        public int Dimtolj { get; set; } = 1;
        public double Dimtxt { get; set; } = 0.18;
        public int Dimtzin { get; set; }
        public int Dimzin { get; set; }
        internal override string DxfName => "DIMSTYLE";
    }

    // A view: centre, width and height in the XY plane.
    public sealed class ViewTableRecord : SymbolTableRecord
    {
        public Point2d CenterPoint { get; set; }
        public double Height { get; set; }
        public double Width { get; set; }
        internal override string DxfName => "VIEW";
    }

    public struct DBDictionaryEntry
    {
        public DBDictionaryEntry(string key, ObjectId value) { Key = key; Value = value; }
        public string Key { get; }
        public ObjectId Value { get; }
    }

    public sealed class DBDictionary : DBObject, IEnumerable
    {
        internal List<DBDictionaryEntry> entries = new List<DBDictionaryEntry>();
        int IndexOf(string key) => entries.FindIndex(e => string.Equals(e.Key, key, StringComparison.OrdinalIgnoreCase) && !e.Value.IsErased);
        internal int Count => entries.Count(e => !e.Value.IsErased);
        public bool Contains(string key) => IndexOf(key) >= 0;
        public ObjectId GetAt(string key) { int i = IndexOf(key); if (i < 0) throw new InvalidOperationException("eKeyNotFound: " + key); return entries[i].Value; }
        public ObjectId SetAt(string searchKey, DBObject newValue)
        {
            if (db == null) throw new InvalidOperationException("eNoDatabase");
            Touch();
            int i = IndexOf(searchKey);
            if (i >= 0) { var old = entries[i].Value.Obj; if (old != null && old != newValue) old.Erase(); entries.RemoveAt(i); }
            if (newValue.db == null) db.AddObject(newValue, ObjectId); else { newValue.Touch(); newValue.owner = ObjectId; }
            entries.Add(new DBDictionaryEntry(searchKey, newValue.ObjectId));
            return newValue.ObjectId;
        }
        /// <summary>
        /// Entries come in the order they were set, and a replaced key moves to the end, unlike
        /// AutoCAD, which enumerates a dictionary in key order.
        /// </summary>
        public IEnumerator GetEnumerator() => entries.Where(e => !e.Value.IsErased).ToList().GetEnumerator();
        internal override string DxfName => "DICTIONARY";
    }

    public sealed class Xrecord : DBObject
    {
        internal List<TypedValue> data = new List<TypedValue>();
        public ResultBuffer Data { get => data.Count == 0 ? null : new ResultBuffer(data); set { Touch(); data = value == null ? new List<TypedValue>() : new List<TypedValue>(value.Items); } }
        internal override string DxfName => "XRECORD";
    }

    public class PlotSettings : DBObject
    {
        public PlotSettings(bool modelType) { ModelType = modelType; }
        public bool ModelType { get; internal set; }
        public string PlotConfigurationName { get; internal set; } = "None";
        public string CanonicalMediaName { get; internal set; } = "";
        /// <summary>
        /// Only the model flag, the device name and the media name are copied, whereas AutoCAD
        /// copies every plot setting.
        /// </summary>
        public void CopyFrom(DBObject otherObject)
        {
            if (!(otherObject is PlotSettings p)) throw new InvalidOperationException("eWrongObjectType");
            ModelType = p.ModelType; PlotConfigurationName = p.PlotConfigurationName;
            CanonicalMediaName = p.CanonicalMediaName;
        }
        internal override string DxfName => "PLOTSETTINGS";
    }

    public sealed class Layout : PlotSettings
    {
        public Layout(bool modelType) : base(modelType) { }
        internal string LayoutName { get; set; }
        internal ObjectId BlockTableRecordId { get; set; }
        internal override string DxfName => "LAYOUT";
    }

    // A short fixed list of plot devices, their media (canonical name, width x height in mm) and plot style sheets.
    public sealed class PlotSettingsValidator
    {
        internal static readonly Dictionary<string, string[]> Devices = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            ["None"] = new[] { "ISO_A4_(210.00_x_297.00_MM)" },
            ["DWG To PDF.pc3"] = new[] { "ISO_full_bleed_A4_(297.00_x_210.00_MM)", "ISO_full_bleed_A3_(420.00_x_297.00_MM)", "ISO_full_bleed_A2_(594.00_x_420.00_MM)", "ISO_full_bleed_A1_(841.00_x_594.00_MM)", "ISO_full_bleed_A0_(1189.00_x_841.00_MM)" },
            ["Text Plotter.pc3"] = new[] { "ISO_A4_(210.00_x_297.00_MM)", "ISO_A3_(297.00_x_420.00_MM)" },
        };
        internal static readonly string[] StyleSheets = { "acad.ctb", "monochrome.ctb", "Grayscale.ctb" };
        public static PlotSettingsValidator Current { get; } = new PlotSettingsValidator();
        public StringCollection GetPlotDeviceList() { var c = new StringCollection(); c.AddRange(Devices.Keys.ToArray()); return c; }
        public StringCollection GetPlotStyleSheetList() { var c = new StringCollection(); c.AddRange(StyleSheets); return c; }
        /// <summary>
        /// Does nothing in this stub, whereas AutoCAD rereads the device and media lists here.
        /// </summary>
        public void RefreshLists(PlotSettings plotSet) { }
        public StringCollection GetCanonicalMediaNameList(PlotSettings plotSet)
        {
            var c = new StringCollection();
            if (Devices.TryGetValue(plotSet.PlotConfigurationName, out var m)) c.AddRange(m);
            return c;
        }
        // "ISO_full_bleed_A3_(420.00_x_297.00_MM)" -> "ISO full bleed A3 (420.00 x 297.00 MM)"
        public string GetLocaleMediaName(PlotSettings plotSet, string canonicalMediaName) => canonicalMediaName.Replace('_', ' ');
        public void SetPlotConfigurationName(PlotSettings plotSet, string plotDeviceName, string mediaName)
        {
            if (!Devices.TryGetValue(plotDeviceName ?? "", out var m)) throw new InvalidOperationException("eInvalidInput: " + plotDeviceName);
            if (mediaName != null && !m.Contains(mediaName)) throw new InvalidOperationException("eInvalidInput: " + mediaName);
            plotSet.PlotConfigurationName = Devices.Keys.First(k => string.Equals(k, plotDeviceName, StringComparison.OrdinalIgnoreCase));
            plotSet.CanonicalMediaName = mediaName ?? m[0];
        }
        // The media's width and height in mm, read from its canonical name.
        internal static double[] MediaSize(string canonicalMediaName)
        {
            var s = canonicalMediaName.Replace('(', '_').Replace(')', '_').Split('_');
            int i = Array.IndexOf(s, "x");
            return i > 0 ? new[] { double.Parse(s[i - 1], System.Globalization.CultureInfo.InvariantCulture), double.Parse(s[i + 1], System.Globalization.CultureInfo.InvariantCulture) } : null;
        }
    }
}
