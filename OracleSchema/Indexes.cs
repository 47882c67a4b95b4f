using System.Data;
using System.Data.OracleClient;
using MideNor;
using Common;

namespace OracleSchema
{
	/// <summary>
	/// IS_PRIMARY_KEY is set for the index that backs a primary key constraint. IS_UNIQUE_CONSTRAINT
	/// is taken from UNIQUENESS alone, so every unique index is reported as a unique constraint.
	/// </summary>
	public class Indexes : MideNor.Indexes
	{
		protected string _sql = @"SELECT I.TABLE_OWNER AS TABLE_SCHEMA, I.TABLE_NAME, I.INDEX_NAME, I.INDEX_TYPE, 
 CASE WHEN EXISTS (SELECT 1 FROM USER_CONSTRAINTS C WHERE C.INDEX_NAME = I.INDEX_NAME AND C.CONSTRAINT_TYPE = 'P') THEN 1
    ELSE 0
  END AS IS_PRIMARY_KEY, 
  CASE UNIQUENESS
    WHEN 'UNIQUE' THEN 1
    ELSE 0
  END AS IS_UNIQUE_CONSTRAINT, 2 AS COMPARED
FROM USER_INDEXES I";

		public Indexes(DBConnectionInfo connectionInfo) : base(connectionInfo)
		{

		}

		public Indexes(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo)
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
