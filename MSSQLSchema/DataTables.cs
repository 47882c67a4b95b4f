/*
 * Loads SQL Server base tables, leaving out views, into a DataSet through the base class's adapter
 * hooks.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using Microsoft.Win32;
using MideNor;
using Common;

namespace MSSQLSchema
{
    public class DataTables : MideNor.Tables
    {
        /// <summary>
        /// Selects schema, name and type for each base table, with a constant COMPARED of 2 on
        /// every row, sorted by catalog, schema and name.
        /// </summary>
        protected string _sql = @"select 
									TABLE_SCHEMA,
									TABLE_NAME,
									TABLE_TYPE,
									2 as COMPARED
								from INFORMATION_SCHEMA.TABLES 
								where table_type = 'BASE TABLE'
								order by TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME";

        public DataTables(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
        public DataTables(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }

		protected override IDbDataAdapter GetDataAdapter()
		{
			return new SqlDataAdapter(this._sql, _connectionInfo.connectionString);;
		}

		protected override void Execute(IDbDataAdapter da)
		{
			// Fill adds rows to the DataSet table named by _tableName, and errors reach the
			// caller.
			try
			{
				((SqlDataAdapter)da).Fill(_ds, this._tableName.ToString());
			}
			catch (Exception ex)
			{
				throw;
			}
		}
    }
}
