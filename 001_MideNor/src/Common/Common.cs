namespace Common
{
	/// <summary>
	/// Value type, so each copy carries its own server type and connection string.
	/// </summary>
	public struct DBConnectionInfo
	{
		public DBServerType serverType;
		public string connectionString;

		public DBConnectionInfo(DBServerType _serverType, string _connectionString)
		{
			serverType = _serverType;
			connectionString = _connectionString;
		}

	}

	public class Constant
	{
		public Constant()
		{
		}
	}
}
