/*
 * Loads column metadata into a DataSet and keys it. Subclasses supply the adapter, and their
 * Execute must put a table named after the COLUMNS enum value into the shared DataSet. Fill then
 * sets a primary key on that table.
 */
using System.Data;
using Common;
using MideNor;

namespace MideNor
{
	public abstract class Columns
	{

		protected DataSet _ds;
		protected string	_sql;
		protected	DBConnectionInfo	_connectionInfo;

		protected abstract IDbDataAdapter GetDataAdapter();
		protected abstract void Execute(IDbDataAdapter da);

		protected Common.DBObjectType _tableName = Common.DBObjectType.COLUMNS;
		protected int _PKLength = 3;

		public Columns(DBConnectionInfo connectionInfo)
		{
			_ds = new DataSet();
			_connectionInfo = connectionInfo;
		}

		public Columns(System.Data.DataSet ds, DBConnectionInfo connectionInfo)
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
			// The array has room for the three slots written below. The key is schema, table and
			// column, so the PrimaryKey assignment throws if loaded rows repeat that triple.
			DataColumn[] pk = new DataColumn[_PKLength];
			pk[0] = _ds.Tables[tableName].Columns["TABLE_SCHEMA"];
			pk[1] = _ds.Tables[tableName].Columns["TABLE_NAME"];
			pk[2] = _ds.Tables[tableName].Columns["COLUMN_NAME"];
			_ds.Tables[tableName].PrimaryKey = pk;
		}

		public Common.DBObjectType TableName 
		{
			get { return _tableName;}
		}

	}
}
