/*
 * Constraint-column collection for the data schema; both constructors pass straight to the base
 * class and add no behaviour of their own.
 */
using System.Data.SqlClient;
using System.Data;
using Microsoft.Win32;
using MideNor;
using Common;

namespace MSSQLSchema
{
    public class DataConstraintColumns : ConstraintColumns
    {
        public DataConstraintColumns(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
        public DataConstraintColumns(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }
    }
}
