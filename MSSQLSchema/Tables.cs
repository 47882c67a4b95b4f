/*
 * Loads every table and view from INFORMATION_SCHEMA.TABLES into the DataSet for the full schema
 * model.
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
	public class Tables : MideNor.Tables
	{
		/// <summary>
		/// With no TABLE_TYPE filter, rows carry either 'BASE TABLE' or 'VIEW', while DataTables
		/// keeps only base tables.
		/// </summary>
		protected string _sql = @"select 
									TABLE_SCHEMA,
									TABLE_NAME,
									TABLE_TYPE,
									2 as COMPARED
								from INFORMATION_SCHEMA.TABLES 
								order by TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME";

        public Tables(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
        public Tables(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }

		protected override IDbDataAdapter GetDataAdapter()
		{
			return new SqlDataAdapter(this._sql, this._connectionInfo.connectionString);;
		}

		/// <summary>
		/// Fill writes into the DataSet table named by _tableName, and any failure reaches the
		/// caller.
		/// </summary>
		protected override void Execute(IDbDataAdapter da)
		{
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
