using System.Data;
using System.Data.SqlClient;
using Common;

namespace MSSQLSchema
{
	/// <summary>
	/// Reads one row per constraint: the INFORMATION_SCHEMA key and check constraints, and the
	/// column defaults, which SQL Server keeps as DEFAULT constraints.
	/// </summary>
	public class Constraints : MideNor.Constraints
	{
		protected string _sql = @"SELECT CONSTRAINT_SCHEMA,
	CONSTRAINT_NAME,
	TABLE_SCHEMA,
	TABLE_NAME,
	CONSTRAINT_TYPE,
	2 AS COMPARED
FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS
UNION ALL
SELECT SCHEMA_NAME(D.schema_id), D.name, SCHEMA_NAME(T.schema_id), T.name, 'DEFAULT', 2
FROM sys.default_constraints D INNER JOIN sys.tables T ON D.parent_object_id = T.object_id";

		public Constraints(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
		public Constraints(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }

		protected override IDbDataAdapter GetDataAdapter()
		{
			return new SqlDataAdapter(_sql, _connectionInfo.connectionString);
		}

		protected override void Execute(IDbDataAdapter da)
		{
			((SqlDataAdapter)da).Fill(_ds, _tableName.ToString());
		}
	}
}
