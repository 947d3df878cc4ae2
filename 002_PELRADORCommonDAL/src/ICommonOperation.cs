/*
 * Contract for table data access: filtered reads and deletes, row inserts and updates.
 */
using System;
using System.Data;

namespace PELRADOR.Common.DAL
{
    public interface ICommonOperation
    {
        DataTable GetTable(string strFilter);

        Int32 Insert(DataRow dr);

        Int32 Update(DataRow dr);

        int Delete(string strFilter);
    }
}
