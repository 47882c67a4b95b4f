/*
 * Holds a server kind and a connection string, and reads named parts out of that string.
 */
using System.Data.Common;

namespace Common
{
	public struct DBConnectionInfo
	{
		public DBServerType serverType;
		public string connectionString;

		public DBConnectionInfo(DBServerType _serverType, string _connectionString)
		{
			serverType = _serverType;
			connectionString = _connectionString;
		}

		/// <summary>
		/// The server and the database that the connection string names; empty when it names none.
		/// </summary>
		public string Server
		{
			get { return Part("server", "data source", "host"); }
		}

		public string Database
		{
			get { return Part("database", "initial catalog"); }
		}

		/// <summary>
		/// Returns the value of the first key found, trying the keys in order and matching without
		/// regard to case. For "Data Source=srv;Initial Catalog=db", Server gives "srv" and
		/// Database gives "db". A null string, as in a default struct, yields empty.
		/// </summary>
		private string Part(params string[] keys)
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = connectionString ?? string.Empty;
			object value;
			foreach (string key in keys)
				if (builder.TryGetValue(key, out value))
					return value.ToString();
			return string.Empty;
		}

	}

	public class Constant
	{
		public Constant()
		{
		}
	}
}
