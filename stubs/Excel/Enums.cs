// Stands in for the enumerations of Microsoft.Office.Interop.Excel that the REP part uses, with Excel's values.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlBorderWeight { xlThin = 2, xlMedium = -4138 }
    public enum XlHAlign { xlHAlignLeft = -4131, xlHAlignCenter = -4108 }
    public enum XlLineStyle { xlContinuous = 1 }
    public enum XlSaveAsAccessMode { xlNoChange = 1, xlExclusive = 3 }
    public enum XlVAlign { xlVAlignCenter = -4108 }
}
