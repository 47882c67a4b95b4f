/*
 * Drives an Oracle connection object entirely through reflection: the constructor loads the
 * assembly by partial name, resolves the connection type by its full name and builds an instance
 * from the connection string, and Open then invokes that instance's Open method by name.
 */
using System;
using System.Reflection;

namespace Common
{
	public class LormezoOracleConnection
	{
		#region Variables

		private string _connectionString = null;
		private Assembly _assembly = null;
		private Type _type = null;
		private object _instance = null;

		#endregion

		#region Constructors

		public LormezoOracleConnection(string connectionString)
		{
			_connectionString = connectionString;

			_assembly = Assembly.LoadWithPartialName("Oracle.DataAccess");
			_type = _assembly.GetType("Oracle.DataAccessClient.OracleConnection");
			// The instance is created with the connection string, so Open connects to it.
			_instance = Activator.CreateInstance(_type, _connectionString);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Setting this changes only the stored string; the instance created in the constructor
		/// keeps the value it was given there.
		/// </summary>
		public string ConnectionString
		{
			get { return _connectionString; }
			set { _connectionString = value; }
		}

		#endregion

		#region Methods

		public void Open()
		{
			_type.InvokeMember("Open", BindingFlags.InvokeMethod, null, _instance, null);
		}

		#endregion
	}
}
