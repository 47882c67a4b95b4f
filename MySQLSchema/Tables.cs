using System.Data;
using MySql.Data.MySqlClient;
using Common;

namespace MySQLSchema
{
	/// <summary>
	/// Reads every table and view of the connected database; system-versioned tables count as base tables.
	/// </summary>
	public class Tables : MideNor.Tables
	{
		/// <summary>
		/// Folds MariaDB's 'SYSTEM VERSIONED' tables into 'BASE TABLE' so they compare as ordinary
		/// tables. Views keep their own type. This field hides the base _sql.
		/// </summary>
		protected new string _sql = @"SELECT TABLE_SCHEMA,
	TABLE_NAME,
	CASE WHEN TABLE_TYPE IN ('BASE TABLE', 'SYSTEM VERSIONED') THEN 'BASE TABLE' ELSE TABLE_TYPE END AS TABLE_TYPE,
	2 AS COMPARED
FROM INFORMATION_SCHEMA.TABLES
WHERE TABLE_SCHEMA = DATABASE()
ORDER BY TABLE_NAME";

		public Tables(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
		public Tables(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }

		protected override IDbDataAdapter GetDataAdapter()
		{
			return new MySqlDataAdapter(_sql, _connectionInfo.connectionString);
		}

		protected override void Execute(IDbDataAdapter da)
		{
			((MySqlDataAdapter)da).Fill(_ds, _tableName.ToString());
		}
	}
}
