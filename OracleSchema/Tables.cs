/*
 * Lists every table the connected user owns, one row each ordered by name, and fills the DataSet
 * table named by _tableName; DataTables reuses this query.
 */
using System.Data;
using System.Data.OracleClient;
using MideNor;
using Common;

namespace OracleSchema
{
	public class Tables : MideNor.Tables
	{
		/// <summary>
		/// TABLE_SCHEMA is the tablespace name, and TABLE_TYPE is always 'BASE TABLE'.
		/// </summary>
		protected string _sql = "SELECT TABLESPACE_NAME AS TABLE_SCHEMA, TABLE_NAME, 'BASE TABLE' AS TABLE_TYPE, 2 AS COMPARED FROM USER_TABLES ORDER BY TABLE_NAME";

		public Tables(DBConnectionInfo connectionInfo) : base(connectionInfo)
		{
		}

		public Tables(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo)
		{

		}

        protected override IDbDataAdapter GetDataAdapter()
        {
            return new OracleDataAdapter(_sql, _connectionInfo.connectionString);
        }

        protected override void Execute(IDbDataAdapter da)
        {
            ((OracleDataAdapter)da).Fill(_ds, _tableName.ToString());
        }
	}
}
