/*
 * Loads constraint metadata into a DataSet through an adapter and an Execute step that subclasses
 * supply. After Execute, the table named after CONSTRAINTS must exist in the DataSet, or reading
 * its columns below fails.
 */
using System.Data;
using Common;
using MideNor;

namespace MideNor
{
	public abstract class Constraints
	{

		protected DataSet _ds;
		protected string	_sql;
		protected	DBConnectionInfo	_connectionInfo;

		protected abstract IDbDataAdapter GetDataAdapter();
		protected abstract void Execute(IDbDataAdapter da);

		protected Common.DBObjectType _tableName = Common.DBObjectType.CONSTRAINTS;
		protected int _PKLength = 3;

		public Constraints(DBConnectionInfo connectionInfo)
		{
			_ds = new DataSet();
			_connectionInfo = connectionInfo;
		}

		public Constraints(System.Data.DataSet ds, DBConnectionInfo connectionInfo)
		{
			_ds = ds;
			_connectionInfo = connectionInfo;
		}

		public DataSet DataSet
		{
			get
			{
				return _ds;
			}
			set
			{
				_ds = value;
			}
		}

		public void Fill()
		{
			IDbDataAdapter da = GetDataAdapter();
			string tableName = _tableName.ToString();

			Execute(da);
			// The key is schema, constraint name and table name, so one constraint name may recur
			// across tables. A repeated triple makes the PrimaryKey assignment throw.
			DataColumn[] pk = new DataColumn[_PKLength];
			pk[0] = _ds.Tables[tableName].Columns["CONSTRAINT_SCHEMA"];
			pk[1] = _ds.Tables[tableName].Columns["CONSTRAINT_NAME"];
			pk[2] = _ds.Tables[tableName].Columns["TABLE_NAME"];
			_ds.Tables[tableName].PrimaryKey = pk;
		}

		public Common.DBObjectType TableName 
		{
			get { return _tableName;}
		}

	}
}
