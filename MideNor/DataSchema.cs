/*
 * Builds an in-memory list of tables for a data comparison. Initialize fills four catalogs into
 * one new DataSet through loaders that the subclass supplies. It then walks the tables catalog and
 * attaches to each table its columns and constraints by matching schema and table name. Tables
 * stays empty until Initialize runs, and each call replaces both the DataSet and the list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Common;

namespace MideNor
{
	/// <summary>
	/// The schema of a data comparison: the base tables with their columns and primary keys only.
	/// A column that stands in the primary key (PK_POSITION set) is a data comparison key.
	/// </summary>
	public abstract class DataSchema
	{
		protected DataSet _ds;
		protected DBConnectionInfo _dbConnectionInfo;
		private List<Table> _tables = new List<Table>();

		/// <summary>
		/// Each factory must return a loader bound to the DataSet it is given, so that all four
		/// tables land in the set Initialize reads.
		/// </summary>
		protected abstract Tables GetTables(DataSet ds, DBConnectionInfo cnInfo);
		protected abstract Columns GetColumns(DataSet ds, DBConnectionInfo cnInfo);
		protected abstract Constraints GetConstraints(DataSet ds, DBConnectionInfo cnInfo);
		protected abstract ConstraintColumns GetConstraintColumns(DataSet ds, DBConnectionInfo cnInfo);

		public DataSchema(DBConnectionInfo dbConnectionInfo)
		{
			_dbConnectionInfo = dbConnectionInfo;
		}

		public DBServerType ServerType
		{
			get { return _dbConnectionInfo.serverType; }
		}

		public DBConnectionInfo ConnectionInfo
		{
			get { return _dbConnectionInfo; }
		}

		public List<Table> Tables
		{
			get { return _tables; }
		}

		/// <summary>
		/// Reads the four catalogs into a fresh DataSet and builds the table list from them.
		/// </summary>
		public void Initialize()
		{
			_ds = new DataSet();
			// Each Fill throws if its rows repeat on that loader's key. A throw here leaves the
			// previous _tables in place, since the list is replaced only afterwards.
			GetTables(_ds, _dbConnectionInfo).Fill();
			GetColumns(_ds, _dbConnectionInfo).Fill();
			GetConstraints(_ds, _dbConnectionInfo).Fill();
			GetConstraintColumns(_ds, _dbConnectionInfo).Fill();

			_tables = new List<Table>();
			DataTable columns = _ds.Tables[DBObjectType.COLUMNS.ToString()];
			DataTable constraints = _ds.Tables[DBObjectType.CONSTRAINTS.ToString()];
			DataTable constraintColumns = _ds.Tables[DBObjectType.CONSTRAINT_COLUMNS.ToString()];
			foreach (DataRow drTable in _ds.Tables[DBObjectType.TABLES.ToString()].Rows)
			{
				Table tbl = new Table(drTable["TABLE_NAME"].ToString(), ComparedEnum.NotCompared);
				tbl.Schema = drTable["TABLE_SCHEMA"].ToString();
				// An empty filter returns every column row sorted by ORDINAL_POSITION, and this
				// runs again for each table.
				foreach (DataRow drColumn in columns.Select("", "ORDINAL_POSITION"))
				{
					if (!SameTable(drColumn, tbl))
						continue;
					Column col = new Column(drColumn["COLUMN_NAME"].ToString(), ComparedEnum.NotCompared);
					col.DataType = drColumn["DATA_TYPE"].ToString();
					col.IsIdentity = Flag(drColumn["IS_IDENTITY"]);
					col.IsComputed = Flag(drColumn["IS_COMPUTED"]);
					col.IsDataComparisonKey = drColumn["PK_POSITION"] != DBNull.Value;
					tbl.Columns.Add(col);
				}
				foreach (DataRow drConstraint in constraints.Rows)
				{
					if (!SameTable(drConstraint, tbl))
						continue;
					Common.Constraint cnst = new Common.Constraint(drConstraint["CONSTRAINT_NAME"].ToString(), ComparedEnum.NotCompared);
					cnst.SetType(drConstraint["CONSTRAINT_TYPE"].ToString());
					foreach (DataRow drCC in constraintColumns.Select("", "ORDINAL_POSITION"))
					{
						// The table match is needed because the constraint catalog allows the same
						// constraint name once per table.
						if (SameTable(drCC, tbl) && drCC["CONSTRAINT_NAME"].ToString() == cnst.Name)
							cnst.Columns.Add(new ConstraintColumn(drCC["COLUMN_NAME"].ToString(), ComparedEnum.NotCompared));
					}
					tbl.Constraints.Add(cnst);
				}
				_tables.Add(tbl);
			}
		}

		private static bool SameTable(DataRow row, Table tbl)
		{
			// String == compares ordinally, so names that differ only in case do not match.
			return row["TABLE_SCHEMA"].ToString() == tbl.Schema && row["TABLE_NAME"].ToString() == tbl.Name;
		}

		/// <summary>
		/// The flag columns come back as 0/1 or as True/False, as DatabaseSchema reads them.
		/// </summary>
		private static bool Flag(object value)
		{
			int vInt;
			if (value == DBNull.Value)
				return false;
			// A bit column reads as a bool whose text is True or False, which fails TryParse and
			// goes to Convert.ToBoolean. A value of 1 gives true and 0 gives false, and any other
			// text makes Convert.ToBoolean throw FormatException.
			if (int.TryParse(value.ToString(), out vInt))
				return vInt != 0;
			return Convert.ToBoolean(value.ToString());
		}
	}
}
