// Stands in for Microsoft.Office.Interop.Excel's Application, ApplicationClass and Workbooks. There is no COM and no
// Excel: workbooks are read and written through NPOI. Visible shows nothing; Hwnd is 0 (no window, no process).
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public interface Application
    {
        bool AlertBeforeOverwriting { get; set; }
        bool DisplayAlerts { get; set; }
        int Hwnd { get; }
        string Version { get; }
        bool Visible { get; set; }
        Workbooks Workbooks { get; }
        void Quit();
    }

    public class ApplicationClass : Application
    {
        readonly Workbooks workbooks = new Workbooks();
        public bool AlertBeforeOverwriting { get; set; } = true;
        public bool DisplayAlerts { get; set; } = true;
        public int Hwnd { get { return 0; } }
        // New workbooks are Excel 97-2003 (.xls) workbooks, as Excel 2003 (11.0) makes them.
        public string Version { get { return "11.0"; } }
        public bool Visible { get; set; }
        public Workbooks Workbooks { get { return workbooks; } }

        /// <summary>Closes every open workbook without saving.</summary>
        public void Quit()
        {
            foreach (Workbook wb in workbooks.Books.ToArray()) wb.Close(false, null, null);
        }
    }

    public class Workbooks
    {
        internal readonly List<Workbook> Books = new List<Workbook>();

        /// <summary>A new workbook with one empty sheet "Sheet1" (the template argument is not read).</summary>
        public Workbook Add(object template)
        {
            IWorkbook book = new HSSFWorkbook();
            book.CreateSheet("Sheet1");
            return Keep(new Workbook(this, book, null));
        }

        public Workbook _Open(string filename, object updateLinks, object readOnly, object format, object password, object writeResPassword, object ignoreReadOnlyRecommended, object origin, object delimiter, object editable, object notify, object converter, object addToMru)
        {
            // The whole file is read into memory, so the file is not held open; .xls gives HSSF, .xlsx XSSF.
            using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(filename)))
                return Keep(new Workbook(this, WorkbookFactory.Create(ms), filename));
        }

        public Workbook Open(string filename, object updateLinks, object readOnly, object format, object password, object writeResPassword, object ignoreReadOnlyRecommended, object origin, object delimiter, object editable, object notify, object converter, object addToMru, object local, object corruptLoad)
        {
            return _Open(filename, updateLinks, readOnly, format, password, writeResPassword, ignoreReadOnlyRecommended, origin, delimiter, editable, notify, converter, addToMru);
        }

        Workbook Keep(Workbook wb)
        {
            Books.Add(wb);
            return wb;
        }
    }
}
