/*
 * Reads the column catalog of the connection's current database and fills the rows into _ds under
 * the table named by _tableName. GetDataAdapter builds the adapter from this class's query and
 * connection string, and Execute runs it. Each placeholder NULL or constant keeps the column set
 * equal to the other readers'.
 */
using System.Data;
using MySql.Data.MySqlClient;
using Common;

namespace MySQLSchema
{
	/// <summary>
	/// Reads every column of the database's tables and views in the Oracle reader's column set; the flags come from IS_GENERATED and EXTRA.
	/// </summary>
	public class Columns : MideNor.Columns
	{
		/// <summary>
		/// Each boolean test yields 1, 0 or NULL: EXTRA 'auto_increment' gives IS_IDENTITY 1, and
		/// '' gives 0. IFNULL cleans only the returned EXTRA column, not the raw value that LIKE
		/// reads.
		/// </summary>
		protected new string _sql = @"SELECT TABLE_SCHEMA,
	TABLE_NAME,
	COLUMN_NAME,
	ORDINAL_POSITION,
	COLUMN_DEFAULT,
	IS_NULLABLE,
	DATA_TYPE,
	NULL AS USER_DATA_TYPE_SCHEMA,
	NULL AS USER_DATA_TYPE,
	CHARACTER_MAXIMUM_LENGTH,
	CHARACTER_OCTET_LENGTH,
	NUMERIC_PRECISION,
	NULL AS NUMERIC_PRECISION_RADIX,
	NUMERIC_SCALE,
	DATETIME_PRECISION,
	NULL AS CHARACTER_SET_CATALOG,
	NULL AS CHARACTER_SET_SCHEMA,
	CHARACTER_SET_NAME,
	NULL AS COLLATION_CATALOG,
	NULL AS COLLATION_SCHEMA,
	COLLATION_NAME,
	COLUMN_TYPE,
	IFNULL(EXTRA, '') AS EXTRA,
	NULL AS DOMAIN_CATALOG,
	NULL AS DOMAIN_SCHEMA,
	NULL AS DOMAIN_NAME,
	0 AS IS_ROWGUIDCOL,
	IS_GENERATED = 'ALWAYS' AS IS_COMPUTED,
	EXTRA LIKE '%auto_increment%' AS IS_IDENTITY,
	NULL AS SEED_VALUE,
	NULL AS INCREMENT_VALUE,
	0 AS IS_NOT_FOR_REPLICATION,
	2 AS COMPARED
FROM INFORMATION_SCHEMA.COLUMNS
WHERE TABLE_SCHEMA = DATABASE()
ORDER BY TABLE_NAME, ORDINAL_POSITION";

		public Columns(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
		public Columns(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }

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
