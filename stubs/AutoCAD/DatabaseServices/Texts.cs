// Stand-in for AutoCAD's DBText, AttributeDefinition, AttributeReference and MText. Text size is
// height x width factor per character; no font metrics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class DBText : Entity
    {
        internal Point3d pos, align;
        internal ObjectId style;
        public DBText() { }
        public string TextString { get; set; } = "";
        public double Height { get; set; } = 2.5;
        public double WidthFactor { get; set; } = 1;
        public double Rotation { get; set; }
        public double Oblique { get; set; }
        public TextHorizontalMode HorizontalMode { get; set; }
        internal TextVerticalMode VerticalMode { get; set; }
        public ObjectId TextStyleId { get => style; set => style = value; }
        public Point3d AlignmentPoint { get => align; set => align = value; }
        bool Aligned => HorizontalMode == TextHorizontalMode.TextLeft && VerticalMode == TextVerticalMode.TextBase;
        // Left-aligned text keeps the given position; other modes place the text from the alignment point.
        public Point3d Position { get => Aligned || Fit ? pos : Box()[0]; set => pos = value; }
        bool Fit => HorizontalMode == TextHorizontalMode.TextFit || HorizontalMode == TextHorizontalMode.TextAlign;

        internal override void SetDefaults(Database d) { base.SetDefaults(d); if (style.IsNull) style = d.Textstyle; }

        // Corners of the text box: left baseline, right baseline, right top, left top.
        internal Point3d[] Box()
        {
            double h = Height, w = h * WidthFactor * (TextString ?? "").Length, r = Rotation;
            Point3d o = pos;
            if (Fit) { w = pos.DistanceTo(align); r = Math.Atan2(align.Y - pos.Y, align.X - pos.X); }
            var u = new Vector3d(Math.Cos(r), Math.Sin(r), 0); var up = new Vector3d(-Math.Sin(r), Math.Cos(r), 0);
            if (!Aligned && !Fit)
            {
                o = align;
                if (HorizontalMode == TextHorizontalMode.TextCenter || HorizontalMode == TextHorizontalMode.TextMid) o -= u * (w / 2);
                else if (HorizontalMode == TextHorizontalMode.TextRight) o -= u * w;
                if (HorizontalMode == TextHorizontalMode.TextMid || VerticalMode == TextVerticalMode.TextVerticalMid) o -= up * (h / 2);
                else if (VerticalMode == TextVerticalMode.TextTop) o -= up * h;
            }
            return new[] { o, o + u * w, o + u * w + up * h, o + up * h };
        }
        internal override List<Seg> Outline(bool extend)
        {
            var b = Box();
            return new List<Seg> { new Seg(b[0], b[1]), new Seg(b[1], b[2]), new Seg(b[2], b[3]), new Seg(b[3], b[0]) };
        }
        public override void TransformBy(Matrix3d m)
        {
            ScaleAngle(m, Rotation, out double sc, out double ang);
            pos = pos.TransformBy(m); align = align.TransformBy(m); Height *= sc; Rotation = ang;
        }
        internal override string DxfName => "TEXT";
    }

    public sealed class AttributeDefinition : DBText
    {
        public AttributeDefinition() { }
        public AttributeDefinition(Point3d position, string text, string tag, string prompt, ObjectId style)
        { Position = position; TextString = text; Tag = tag; Prompt = prompt; TextStyleId = style; }
        public string Tag { get; set; } = "";
        public string Prompt { get; set; } = "";
        public bool Invisible { get; set; }
        internal bool Constant { get; set; }
        public MText MTextAttributeDefinition { get; set; }
        public bool IsMTextAttributeDefinition => MTextAttributeDefinition != null;
        // Takes the text from the multiline definition.
        public void UpdateMTextAttributeDefinition() { if (MTextAttributeDefinition != null) TextString = MTextAttributeDefinition.Text; }
        internal override string DxfName => "ATTDEF";
    }

    public sealed class AttributeReference : DBText
    {
        public AttributeReference() { }
        public string Tag { get; set; } = "";
        public bool Invisible { get; set; }
        // Takes the definition's text and properties, placed by the block reference's transform.
        public void SetAttributeFromBlock(AttributeDefinition attribute, Matrix3d blockTransform)
        {
            Tag = attribute.Tag; TextString = attribute.TextString; Invisible = attribute.Invisible;
            Height = attribute.Height; WidthFactor = attribute.WidthFactor; Rotation = attribute.Rotation; Oblique = attribute.Oblique;
            HorizontalMode = attribute.HorizontalMode; VerticalMode = attribute.VerticalMode;
            pos = attribute.pos; align = attribute.align;
            if (attribute.db == db || db == null) style = attribute.style;
            TransformBy(blockTransform);
        }
        internal override Extents3d ExtentsOrEmpty() => Invisible ? Extents3d.Empty : base.ExtentsOrEmpty();
        internal override string DxfName => "ATTRIB";
    }

    public sealed class MText : Entity
    {
        internal ObjectId style;
        public MText() { }
        public string Contents { get; set; } = "";
        public Point3d Location { get; set; }
        public double Rotation { get; set; }
        public double TextHeight { get; set; } = 2.5;
        public double Width { get; set; }
        internal int Attachment { get; set; } = 1; // 1..9: top/middle/bottom x left/center/right
        public ObjectId TextStyleId { get => style; set => style = value; }
        internal override void SetDefaults(Database d) { base.SetDefaults(d); if (style.IsNull) style = d.Textstyle; }

        // The contents without formatting codes; \P is a new line.
        internal string Text
        {
            get
            {
                // Only these codes are removed, so others such as stacking (\S) or %% sequences
                // stay in the result, whereas AutoCAD's MText.Text gives the text with all
                // formatting removed.
                string s = Regex.Replace(Contents ?? "", @"\\[fFHCTQWAp][^;]*;", "");
                s = Regex.Replace(s, @"\\[LlOoKk]", "").Replace("\\P", "\n").Replace("\\~", " ");
                return s.Replace("{", "").Replace("}", "");
            }
        }
        internal Point3d[] Box()
        {
            var lines = Text.Split('\n');
            // Each extra line adds 5/3 of the text height, and with no Width the box takes one
            // text height per character of the longest line, where AutoCAD measures with the font;
            // for example, 3 lines at 2.5 give 2.5 × (1 + 2 × 5/3) ≈ 10.83 high.
            double h = TextHeight * (1 + (lines.Length - 1) * 5.0 / 3), w = Width > 0 ? Width : TextHeight * lines.Max(l => l.Length);
            var u = new Vector3d(Math.Cos(Rotation), Math.Sin(Rotation), 0); var up = new Vector3d(-Math.Sin(Rotation), Math.Cos(Rotation), 0);
            int a = Math.Max(1, Math.Min(9, Attachment)), col = (a - 1) % 3, row = (a - 1) / 3;
            var tl = Location - u * (w * col / 2) + up * (h * row / 2);
            return new[] { tl - up * h, tl - up * h + u * w, tl + u * w, tl };
        }
        internal override List<Seg> Outline(bool extend)
        {
            var b = Box();
            return new List<Seg> { new Seg(b[0], b[1]), new Seg(b[1], b[2]), new Seg(b[2], b[3]), new Seg(b[3], b[0]) };
        }
        public override void TransformBy(Matrix3d m)
        {
            ScaleAngle(m, Rotation, out double sc, out double ang);
            Location = Location.TransformBy(m); TextHeight *= sc; Width *= sc; Rotation = ang;
        }
        internal override string DxfName => "MTEXT";
    }
}
