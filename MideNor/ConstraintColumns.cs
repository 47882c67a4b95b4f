/*
 * Loads constraint column metadata into a DataSet through an adapter that subclasses supply. Fill
 * gets the adapter and has Execute fill the DataSet. It then keys the table named after
 * CONSTRAINT_COLUMNS by five columns.
 */
using System.Data;
using Common;
using MideNor;

namespace MideNor
{
	public abstract class ConstraintColumns
	{

		protected DataSet _ds;
		protected string	_sql;
		protected	DBConnectionInfo	_connectionInfo;

		protected abstract IDbDataAdapter GetDataAdapter();
		protected abstract void Execute(IDbDataAdapter da);

		protected Common.DBObjectType _tableName = Common.DBObjectType.CONSTRAINT_COLUMNS;
		protected int _PKLength = 5;

		public ConstraintColumns(DBConnectionInfo connectionInfo)
		{
			_ds = new DataSet();
			_connectionInfo = connectionInfo;
		}

		public ConstraintColumns(System.Data.DataSet ds, DBConnectionInfo connectionInfo)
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
			// There are five slots: the constraint's schema, name and column, paired with PK_TABLE
			// and PK_COLUMN. So one constraint column may recur with different targets, but a
			// fully repeated combination makes the PrimaryKey assignment throw.
			DataColumn[] pk = new DataColumn[_PKLength];
			pk[0] = _ds.Tables[tableName].Columns["CONSTRAINT_SCHEMA"];
			pk[1] = _ds.Tables[tableName].Columns["CONSTRAINT_NAME"];
			pk[2] = _ds.Tables[tableName].Columns["COLUMN_NAME"];
			pk[3] = _ds.Tables[tableName].Columns["PK_TABLE"];
			pk[4] = _ds.Tables[tableName].Columns["PK_COLUMN"];
			_ds.Tables[tableName].PrimaryKey = pk;
		}

		public Common.DBObjectType TableName 
		{
			get { return _tableName;}
		}

	}
}
