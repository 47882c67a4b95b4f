/*
 * Lists one row per column of each index the user owns, pairing USER_IND_COLUMNS with
 * USER_INDEXES, and fills the DataSet table named by _tableName.
 */
using System.Data;
using System.Data.OracleClient;
using MideNor;
using Common;

namespace OracleSchema
{
	public class IndexColumns : MideNor.IndexColumns
	{
		/// <summary>
		/// TABLE_SCHEMA here is the table owner, not the tablespace name that Tables and Columns
		/// report. No ORDER BY is given, so the database decides the row order.
		/// </summary>
		protected string _sql =
			@"SELECT I.TABLE_OWNER AS TABLE_SCHEMA, I.TABLE_NAME, I.INDEX_NAME, I.INDEX_TYPE, C.COLUMN_NAME, 2 as COMPARED
FROM USER_IND_COLUMNS C INNER JOIN USER_INDEXES I ON C.INDEX_NAME = I.INDEX_NAME AND C.TABLE_NAME = I.TABLE_NAME";

		public IndexColumns(DBConnectionInfo connectionInfo) : base(connectionInfo)
		{

		}

		public IndexColumns(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo)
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
