using System;
using System.Data;
using PELRADOR.Common.DAL;
using Xunit;

namespace PELRADOR.Tests.DAL
{
    public class DtCompreTests
    {
        // An imported (all-text) row becomes a row of the grid's table: each value converted to the column's type,
        // blanks to the type's default, a serial day number to its date; a value that cannot convert names its column.
        [Fact]
        public void GetNewRowConvertsImportedRow()
        {
            DataTable grid = new DataTable();
            grid.Columns.Add("N", typeof(int));
            grid.Columns.Add("B", typeof(bool));
            grid.Columns.Add("D", typeof(DateTime));
            grid.Columns.Add("X", typeof(double));
            grid.Columns.Add("S", typeof(string));
            grid.Columns.Add("Only", typeof(string));
            DataTable import = new DataTable();
            foreach (string c in new[] { "N", "B", "D", "X", "S" }) import.Columns.Add(c);
            DataRow r = import.Rows.Add("12", "True", "45000", "", "a");

            DataRow nr = DtCompre.GetNewRow(grid, r);
            Assert.Equal(12, nr["N"]);
            Assert.Equal(true, nr["B"]);
            Assert.Equal(new DateTime(2023, 3, 15), nr["D"]);
            Assert.Equal(0.0, nr["X"]);
            Assert.Equal("a", nr["S"]);
            Assert.Equal(DBNull.Value, nr["Only"]);

            r["N"] = "x1";
            Exception e = Assert.Throws<Exception>(() => DtCompre.GetNewRow(grid, r));
            Assert.StartsWith("N列", e.Message);
        }
    }
}
