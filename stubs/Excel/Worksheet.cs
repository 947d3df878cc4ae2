// Stands in for Microsoft.Office.Interop.Excel's _Worksheet, Worksheet, Comments and Comment: one NPOI sheet, its
// cell ranges and its cell comments (notes).
using System;
using System.Collections;
using System.Linq;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Microsoft.Office.Interop.Excel
{
    public class _Worksheet
    {
        internal readonly _Workbook Wb;
        internal readonly ISheet Sheet;
        internal readonly int MaxRow, MaxCol;

        internal _Worksheet(_Workbook wb, ISheet sheet)
        {
            Wb = wb;
            Sheet = sheet;
            MaxRow = wb.Book.SpreadsheetVersion.MaxRows;
            MaxCol = wb.Book.SpreadsheetVersion.MaxColumns;
        }

        public string Name
        {
            get { return Sheet.SheetName; }
            set { Wb.Book.SetSheetName(Wb.Book.GetSheetIndex(Sheet), value); }
        }

        /// <summary>1-based position of the sheet in its workbook.</summary>
        public int Index { get { return Wb.Book.GetSheetIndex(Sheet) + 1; } }

        /// <summary>Every cell of the sheet.</summary>
        public Range Cells { get { return new Range(this, 1, 1, MaxRow, MaxCol, RangeKind.Cells); } }

        /// <summary>From the first to the last row and column holding a cell (A1 on an empty sheet).</summary>
        public Range UsedRange
        {
            get
            {
                int r1 = int.MaxValue, r2 = -1, c1 = int.MaxValue, c2 = -1;
                foreach (IRow row in Sheet)
                {
                    if (row.LastCellNum <= 0) continue;
                    r1 = Math.Min(r1, row.RowNum);
                    r2 = Math.Max(r2, row.RowNum);
                    c1 = Math.Min(c1, row.FirstCellNum);
                    c2 = Math.Max(c2, row.LastCellNum - 1);
                }
                return r2 < 0 ? new Range(this, 1, 1, 1, 1, RangeKind.Cells) : new Range(this, r1 + 1, c1 + 1, r2 + 1, c2 + 1, RangeKind.Cells);
            }
        }

        /// <summary>cell1 is an address ("A1" or "A1:B2") or a Range; cell2, when given, the opposite corner.</summary>
        public Range get_Range(object cell1, object cell2)
        {
            Range a = ToRange(cell1);
            Range b = cell2 is System.Reflection.Missing || cell2 == null ? a : ToRange(cell2);
            return new Range(this, Math.Min(a.R1, b.R1), Math.Min(a.C1, b.C1), Math.Max(a.R2, b.R2), Math.Max(a.C2, b.C2), RangeKind.Cells);
        }

        Range ToRange(object cell)
        {
            Range r = cell as Range;
            if (r != null) return r;
            CellRangeAddress a = CellRangeAddress.ValueOf((string)cell);
            return new Range(this, a.FirstRow + 1, a.FirstColumn + 1, a.LastRow + 1, a.LastColumn + 1, RangeKind.Cells);
        }

        public Comments Comments { get { return new Comments(this); } }
    }

    public class Worksheet : _Worksheet
    {
        internal Worksheet(_Workbook wb, ISheet sheet) : base(wb, sheet) { }
    }

    public class Comments : IEnumerable
    {
        readonly _Worksheet ws;
        internal Comments(_Worksheet ws) { this.ws = ws; }

        public int Count { get { return ws.Sheet.GetCellComments().Count; } }

        /// <summary>The comments present when the loop starts, by row then column; deleting one inside the loop is safe.</summary>
        public IEnumerator GetEnumerator()
        {
            return ws.Sheet.GetCellComments().Keys.OrderBy(a => a.Row).ThenBy(a => a.Column)
                .Select(a => new Comment(ws, a.Row, a.Column)).ToList().GetEnumerator();
        }
    }

    public class Comment
    {
        readonly _Worksheet ws;
        readonly int row, col;
        internal Comment(_Worksheet ws, int row, int col)
        {
            this.ws = ws;
            this.row = row;
            this.col = col;
        }

        /// <summary>The comment's text (the arguments, which would replace it, are not read).</summary>
        public string Text(object text, object start, object overwrite)
        {
            IComment c = ws.Sheet.GetCellComment(new CellAddress(row, col));
            return c == null || c.String == null ? string.Empty : c.String.String;
        }

        /// <summary>The cell the comment belongs to.</summary>
        public object Parent { get { return new Range(ws, row + 1, col + 1, row + 1, col + 1, RangeKind.Cells); } }

        public void Delete()
        {
            IRow r = ws.Sheet.GetRow(row) ?? ws.Sheet.CreateRow(row);
            (r.GetCell(col) ?? r.CreateCell(col)).RemoveCellComment();
        }
    }
}
