using System.Data;
using MySql.Data.MySqlClient;
using Common;

namespace MySQLSchema
{
	/// <summary>
	/// Reads the views with their SELECT body; the database's own name is taken out of the body, so two databases compare equal and the script runs on the target.
	/// </summary>
	public class Views : MideNor.Views
	{
		protected new string _sql = @"SELECT TABLE_SCHEMA,
	TABLE_NAME,
	REPLACE(VIEW_DEFINITION, CONCAT('`', TABLE_SCHEMA, '`.'), '') AS VIEW_DEFINITION,
	CHECK_OPTION,
	IS_UPDATABLE,
	2 AS COMPARED
FROM INFORMATION_SCHEMA.VIEWS
WHERE TABLE_SCHEMA = DATABASE()";

		public Views(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
		public Views(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }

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
