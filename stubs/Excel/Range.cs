// Stands in for Microsoft.Office.Interop.Excel's Range, Font, Interior and Borders: a block of cells on an NPOI sheet
// (rows and columns 1-based, as in Excel). Values, fonts, fills, borders, alignment, number formats and column widths
// are written to the cells; a property read gives the value of the block's first cell.
using System;
using System.Collections.Generic;
using System.Globalization;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>What Count counts: cells, or the rows (EntireRow) or columns (EntireColumn, Columns) of the block.</summary>
    internal enum RangeKind { Cells, Rows, Columns }

    public class Range
    {
        internal readonly _Worksheet Ws;
        internal readonly int R1, C1, R2, C2;
        readonly RangeKind kind;
        // Formats past this many cells (whole rows or columns) reach only the cells that exist.
        const long Many = 1 << 20;

        internal Range(_Worksheet ws, int r1, int c1, int r2, int c2, RangeKind kind)
        {
            Ws = ws;
            R1 = r1; C1 = c1; R2 = r2; C2 = c2;
            this.kind = kind;
        }

        IWorkbook Book { get { return Ws.Wb.Book; } }
        long Size { get { return (long)(R2 - R1 + 1) * (C2 - C1 + 1); } }

        public int Row { get { return R1; } }
        public int Column { get { return C1; } }
        public int Count
        {
            // On a block of more than int.MaxValue cells, Count stops at int.MaxValue in this
            // stub. Excel's Count raises an overflow error there instead, and only CountLarge
            // gives the full number.
            get { return kind == RangeKind.Rows ? R2 - R1 + 1 : kind == RangeKind.Columns ? C2 - C1 + 1 : (int)Math.Min(int.MaxValue, Size); }
        }
        public Range EntireRow { get { return new Range(Ws, R1, 1, R2, Ws.MaxCol, RangeKind.Rows); } }
        public Range EntireColumn { get { return new Range(Ws, 1, C1, Ws.MaxRow, C2, RangeKind.Columns); } }
        public Range Columns { get { return new Range(Ws, R1, C1, R2, C2, RangeKind.Columns); } }

        /// <summary>The cell at a 1-based row and column counted from the block's first cell; setting it sets its value.</summary>
        public object this[object rowIndex, object columnIndex]
        {
            get
            {
                int r = R1 + Convert.ToInt32(rowIndex) - 1, c = C1 + Convert.ToInt32(columnIndex) - 1;
                return new Range(Ws, r, c, r, c, RangeKind.Cells);
            }
            set { ((Range)this[rowIndex, columnIndex]).Value2 = value; }
        }

        public Range get_Resize(object rowSize, object columnSize)
        {
            return new Range(Ws, R1, C1, R1 + Convert.ToInt32(rowSize) - 1, C1 + Convert.ToInt32(columnSize) - 1, RangeKind.Cells);
        }

        /// <summary>
        /// One cell: its value (string, double, bool or null). More cells: an object[,] indexed from 1.
        /// Setting a 2-D array fills the cells it covers; any other value goes into every cell.
        /// </summary>
        public object Value2
        {
            get
            {
                if (Size == 1) return Get(Cell(R1, C1, false));
                object[,] values = (object[,])Array.CreateInstance(typeof(object), new[] { R2 - R1 + 1, C2 - C1 + 1 }, new[] { 1, 1 });
                for (int r = R1; r <= R2; r++)
                    for (int c = C1; c <= C2; c++) values[r - R1 + 1, c - C1 + 1] = Get(Cell(r, c, false));
                return values;
            }
            set
            {
                Array arr = value as Array;
                if (arr != null && arr.Rank == 2)
                {
                    int rows = Math.Min(R2 - R1 + 1, arr.GetLength(0)), cols = Math.Min(C2 - C1 + 1, arr.GetLength(1));
                    for (int r = 0; r < rows; r++)
                        for (int c = 0; c < cols; c++) Put(Cell(R1 + r, C1 + c, true), arr.GetValue(arr.GetLowerBound(0) + r, arr.GetLowerBound(1) + c));
                }
                else foreach (ICell cell in Targets()) Put(cell, value);
            }
        }

        static object Get(ICell cell)
        {
            if (cell == null) return null;
            CellType t = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (t)
            {
                case CellType.Numeric: return cell.NumericCellValue;
                case CellType.String: return cell.StringCellValue;
                case CellType.Boolean: return cell.BooleanCellValue;
                // An error cell gives NPOI's own small error code here, while Excel's Value2 gives
                // its larger Int32 error values.
                case CellType.Error: return (int)cell.ErrorCellValue;
                default: return null;
            }
        }

        /// <summary>As Excel takes a typed entry: "" empties the cell, and a number in text becomes a number unless the cell's format is Text ("@").</summary>
        static void Put(ICell cell, object v)
        {
            double d;
            if (v == null || v is DBNull || "".Equals(v)) cell.SetBlank();
            else if (v is string)
            {
                string s = (string)v;
                if (cell.CellStyle.GetDataFormatString() != "@" && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) cell.SetCellValue(d);
                else cell.SetCellValue(s);
            }
            else if (v is bool) cell.SetCellValue((bool)v);
            else if (v is DateTime) cell.SetCellValue(DateUtil.GetExcelDate((DateTime)v));
            else if (v is IConvertible && double.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) cell.SetCellValue(d);
            else cell.SetCellValue(v.ToString());
        }

        internal ICell Cell(int r, int c, bool create)
        {
            IRow row = Ws.Sheet.GetRow(r - 1);
            if (row == null && create) row = Ws.Sheet.CreateRow(r - 1);
            ICell cell = row == null ? null : row.GetCell(c - 1);
            if (cell == null && create)
            {
                cell = row.CreateCell(c - 1);
                ICellStyle colStyle = Ws.Sheet.GetColumnStyle(c - 1);
                if (colStyle != null) cell.CellStyle = colStyle;
            }
            return cell;
        }

        /// <summary>Every cell of the block, made where missing; for whole rows or columns only the cells that exist.</summary>
        IEnumerable<ICell> Targets()
        {
            if (Size <= Many)
            {
                for (int r = R1; r <= R2; r++)
                    for (int c = C1; c <= C2; c++) yield return Cell(r, c, true);
                yield break;
            }
            foreach (IRow row in Ws.Sheet)
            {
                if (row.RowNum + 1 < R1 || row.RowNum + 1 > R2) continue;
                foreach (ICell cell in row)
                    if (cell.ColumnIndex + 1 >= C1 && cell.ColumnIndex + 1 <= C2) yield return cell;
            }
        }

        ICellStyle First { get { ICell cell = Cell(R1, C1, false); return cell != null ? cell.CellStyle : Book.GetCellStyleAt(Book is HSSFWorkbook ? 15 : 0); } }

        /// <summary>Gives each cell a style like its own with one change. Whole columns keep it as their style for cells made later.</summary>
        internal void Restyle(string key, Action<ICellStyle, ICellStyle> change)
        {
            foreach (ICell cell in Targets()) cell.CellStyle = Changed(cell.CellStyle, key, change);
            if (Size > Many && R1 == 1 && R2 == Ws.MaxRow)
                for (int c = C1; c <= Math.Min(C2, 256); c++)
                    Ws.Sheet.SetDefaultColumnStyle(c - 1, Changed(Ws.Sheet.GetColumnStyle(c - 1) ?? First, key, change));
        }

        ICellStyle Changed(ICellStyle old, string key, Action<ICellStyle, ICellStyle> change)
        {
            string k = old.Index + "|" + key;
            ICellStyle style;
            if (!Ws.Wb.Styles.TryGetValue(k, out style))
            {
                style = Book.CreateCellStyle();
                style.CloneStyleFrom(old);
                change(style, old);
                Ws.Wb.Styles[k] = style;
            }
            return style;
        }

        internal void RestyleFont(string key, Action<IFont> change)
        {
            Restyle("font " + key, (s, old) =>
            {
                IFont f = Book.CreateFont();
                f.CloneStyleFrom(old.GetFont(Book));
                change(f);
                s.SetFont(f);
            });
        }

        internal IFont FirstFont { get { return First.GetFont(Book); } }
        internal ICellStyle FirstStyle { get { return First; } }

        public object NumberFormat
        {
            get { return First.GetDataFormatString(); }
            set
            {
                string fmt = (string)value;
                Restyle("format " + fmt, (s, old) => s.DataFormat = Book.CreateDataFormat().GetFormat(fmt));
            }
        }

        /// <summary>
        /// This stub passes the format string through unchanged, the same as NumberFormat. Excel
        /// instead reads and writes NumberFormatLocal in the user's locale, such as localized
        /// decimal separators and keywords.
        /// </summary>
        public object NumberFormatLocal
        {
            get { return NumberFormat; }
            set { NumberFormat = value; }
        }

        public object HorizontalAlignment
        {
            get { return First.Alignment == NPOI.SS.UserModel.HorizontalAlignment.Center ? -4108 : First.Alignment == NPOI.SS.UserModel.HorizontalAlignment.Left ? -4131 : 1; }
            set
            {
                int v = Convert.ToInt32(value);
                // Only center and left alignment are kept. Any other number, such as Excel's right
                // alignment, becomes General in this stub, and the getter then reads back 1. Excel
                // applies and reports each of its alignments.
                NPOI.SS.UserModel.HorizontalAlignment a = v == -4108 ? NPOI.SS.UserModel.HorizontalAlignment.Center : v == -4131 ? NPOI.SS.UserModel.HorizontalAlignment.Left : NPOI.SS.UserModel.HorizontalAlignment.General;
                Restyle("halign " + a, (s, old) => s.Alignment = a);
            }
        }

        public object VerticalAlignment
        {
            get { return First.VerticalAlignment == NPOI.SS.UserModel.VerticalAlignment.Center ? -4108 : -4107; }
            set
            {
                // Anything but center becomes bottom in this stub, so Excel's top alignment is
                // lost, unlike Excel, which keeps it.
                NPOI.SS.UserModel.VerticalAlignment a = Convert.ToInt32(value) == -4108 ? NPOI.SS.UserModel.VerticalAlignment.Center : NPOI.SS.UserModel.VerticalAlignment.Bottom;
                Restyle("valign " + a, (s, old) => s.VerticalAlignment = a);
            }
        }

        /// <summary>Width in characters of the block's columns (0 hides a column).</summary>
        public object ColumnWidth
        {
            get { return Ws.Sheet.GetColumnWidth(C1 - 1) / 256.0; }
            set
            {
                double w = Math.Min(255, Convert.ToDouble(value));
                // Only the first 256 columns are resized in this stub. Excel's .xlsx sheets have
                // 16384 columns, and Excel sets the width on all of them.
                for (int c = C1; c <= Math.Min(C2, 256); c++) Ws.Sheet.SetColumnWidth(c - 1, Math.Round(w * 256));
            }
        }

        /// <summary>Fits each column of the block to its widest cell.</summary>
        public object AutoFit()
        {
            for (int c = C1; c <= Math.Min(C2, 256); c++) Ws.Sheet.AutoSizeColumn(c - 1);
            return true;
        }

        public Font Font { get { return new Font(this); } }
        public Interior Interior { get { return new Interior(this); } }
        public Borders Borders { get { return new Borders(this); } }
    }

    public class Font
    {
        readonly Range range;
        internal Font(Range range) { this.range = range; }

        public object Name
        {
            get { return range.FirstFont.FontName; }
            set { string v = (string)value; range.RestyleFont("name " + v, f => f.FontName = v); }
        }

        public object Size
        {
            get { return range.FirstFont.FontHeightInPoints; }
            set { double v = Convert.ToDouble(value); range.RestyleFont("size " + v, f => f.FontHeightInPoints = v); }
        }

        public object Bold
        {
            get { return range.FirstFont.IsBold; }
            set { bool v = Convert.ToBoolean(value); range.RestyleFont("bold " + v, f => f.IsBold = v); }
        }
    }

    /// <summary>The fill. Color is Excel's BGR number (red + green * 256 + blue * 65536); an .xls takes the nearest of its palette.</summary>
    public class Interior
    {
        readonly Range range;
        internal Interior(Range range) { this.range = range; }

        public object Color
        {
            get
            {
                ICellStyle s = range.FirstStyle;
                if (s.FillPattern == FillPattern.NoFill) return 16777215.0;
                byte[] rgb = range.Ws.Wb.Book is HSSFWorkbook
                    ? ((HSSFWorkbook)range.Ws.Wb.Book).GetCustomPalette().GetColor(s.FillForegroundColor).RGB
                    : ((XSSFColor)s.FillForegroundColorColor).RGB;
                return (double)(rgb[0] | rgb[1] << 8 | rgb[2] << 16);
            }
            set
            {
                int bgr = Convert.ToInt32(value);
                byte r = (byte)(bgr & 0xFF), g = (byte)(bgr >> 8 & 0xFF), b = (byte)(bgr >> 16 & 0xFF);
                range.Restyle("fill " + r + "," + g + "," + b, (s, old) =>
                {
                    HSSFWorkbook hb = range.Ws.Wb.Book as HSSFWorkbook;
                    if (hb != null) s.FillForegroundColor = hb.GetCustomPalette().FindSimilarColor(r, g, b).Indexed;
                    else ((XSSFCellStyle)s).SetFillForegroundColor(new XSSFColor(new[] { r, g, b }));
                    s.FillPattern = FillPattern.SolidForeground;
                });
            }
        }

        /// <summary>Excel's colour number n is palette entry n + 7 (6 is yellow); -4142 is no fill.</summary>
        public object ColorIndex
        {
            get { ICellStyle s = range.FirstStyle; return s.FillPattern == FillPattern.NoFill ? -4142 : s.FillForegroundColor - 7; }
            set
            {
                short i = (short)(Convert.ToInt32(value) + 7);
                range.Restyle("fillindex " + i, (s, old) => { s.FillForegroundColor = i; s.FillPattern = FillPattern.SolidForeground; });
            }
        }
    }

    /// <summary>All four edges of every cell in the block: a continuous line, thin or medium.</summary>
    public class Borders
    {
        readonly Range range;
        internal Borders(Range range) { this.range = range; }

        public object LineStyle
        {
            get { return range.FirstStyle.BorderTop == BorderStyle.None ? -4142 : 1; }
            set
            {
                // Any line style other than continuous removes the border in this stub. Excel
                // draws its dashed, dotted and other styles. Continuous always gives a thin line
                // here, whatever Weight was before.
                BorderStyle b = Convert.ToInt32(value) == (int)XlLineStyle.xlContinuous ? BorderStyle.Thin : BorderStyle.None;
                Set(b);
            }
        }

        public object Weight
        {
            get { return range.FirstStyle.BorderTop == BorderStyle.Medium ? (int)XlBorderWeight.xlMedium : (int)XlBorderWeight.xlThin; }
            set { Set(Convert.ToInt32(value) == (int)XlBorderWeight.xlMedium ? BorderStyle.Medium : BorderStyle.Thin); }
        }

        void Set(BorderStyle b)
        {
            range.Restyle("border " + b, (s, old) => s.BorderTop = s.BorderBottom = s.BorderLeft = s.BorderRight = b);
        }
    }
}
