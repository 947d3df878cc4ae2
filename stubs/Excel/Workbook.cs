// Stands in for Microsoft.Office.Interop.Excel's _Workbook, Workbook and Sheets: one NPOI workbook (HSSF for .xls,
// XSSF for .xlsx) kept in memory and written to disk by Save, SaveAs and Close(true).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class _Workbook
    {
        readonly Workbooks owner;
        internal readonly IWorkbook Book;
        internal string Path;
        // Cell styles made from an existing style by one change, so a change over many cells adds one style.
        internal readonly Dictionary<string, ICellStyle> Styles = new Dictionary<string, ICellStyle>();
        readonly Dictionary<ISheet, Worksheet> sheets = new Dictionary<ISheet, Worksheet>();

        internal _Workbook(Workbooks owner, IWorkbook book, string path)
        {
            this.owner = owner;
            Book = book;
            Path = path;
        }

        public Sheets Worksheets { get { return new Sheets(this); } }

        internal Worksheet Sheet(int index)
        {
            ISheet s = Book.GetSheetAt(index);
            Worksheet ws;
            if (!sheets.TryGetValue(s, out ws)) sheets[s] = ws = new Worksheet(this, s);
            return ws;
        }

        public void Save()
        {
            Write(Path);
        }

        /// <summary>Writes the workbook to filename in its own format (no FileFormat is given) and keeps that path.</summary>
        public void SaveAs(object filename, object fileFormat, object password, object writeResPassword, object readOnlyRecommended, object createBackup, XlSaveAsAccessMode accessMode, object conflictResolution, object addToMru, object textCodepage, object textVisualLayout, object local)
        {
            Write((string)filename);
            Path = (string)filename;
        }

        /// <summary>saveChanges true saves (to filename when one is given); otherwise nothing is written.</summary>
        public void Close(object saveChanges, object filename, object routeWorkbook)
        {
            if (saveChanges is bool && (bool)saveChanges) Write(filename as string ?? Path);
            owner.Books.Remove((Workbook)this);
        }

        void Write(string path)
        {
            if (path == null) throw new InvalidOperationException("The workbook has no file name.");
            using (MemoryStream ms = new MemoryStream())
            {
                Book.Write(ms, true);
                File.WriteAllBytes(path, ms.ToArray());
            }
        }
    }

    public class Workbook : _Workbook
    {
        internal Workbook(Workbooks owner, IWorkbook book, string path) : base(owner, book, path) { }
    }

    public class Sheets : IEnumerable
    {
        readonly _Workbook wb;
        internal Sheets(_Workbook wb) { this.wb = wb; }

        /// <summary>A sheet by its 1-based position or by its name.</summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public object this[object index]
        {
            get
            {
                string name = index as string;
                int i = name != null ? wb.Book.GetSheetIndex(name) : Convert.ToInt32(index) - 1;
                if (i < 0 || i >= wb.Book.NumberOfSheets) throw new ArgumentException("No such sheet: " + index);
                return wb.Sheet(i);
            }
        }

        public object get_Item(object index)
        {
            return this[index];
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < wb.Book.NumberOfSheets; i++) yield return wb.Sheet(i);
        }
    }
}
