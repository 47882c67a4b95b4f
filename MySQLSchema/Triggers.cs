using System.Data;
using MySql.Data.MySqlClient;
using Common;

namespace MySQLSchema
{
	/// <summary>
	/// Reads the triggers; DESCRIPTION is the header after CREATE TRIGGER and TRIGGER_BODY the statement, as the Oracle reader returns them.
	/// </summary>
	public class Triggers : MideNor.Triggers
	{
		protected new string _sql = @"SELECT EVENT_OBJECT_SCHEMA AS SCHEMA_NAME,
	EVENT_OBJECT_TABLE AS TABLE_NAME,
	TRIGGER_NAME,
	CONCAT('`', TRIGGER_NAME, '` ', ACTION_TIMING, ' ', EVENT_MANIPULATION, ' ON `', EVENT_OBJECT_TABLE, '` FOR EACH ', ACTION_ORIENTATION, '\n') AS DESCRIPTION,
	ACTION_STATEMENT AS TRIGGER_BODY,
	2 AS COMPARED
FROM INFORMATION_SCHEMA.TRIGGERS
WHERE TRIGGER_SCHEMA = DATABASE()";

		public Triggers(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
		public Triggers(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }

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
