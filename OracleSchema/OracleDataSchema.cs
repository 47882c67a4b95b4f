/*
 * Gives a DataSchema the reduced readers DataTables, DataColumns, DataConstraints and
 * DataConstraintColumns. Each factory passes on the DataSet it receives, so all four fill tables
 * in that one DataSet, and each reader is built from the connection info stored at construction.
 */
using System.Data;
using Common;
using MideNor;

namespace OracleSchema
{
	public class OracleDataSchema : DataSchema
	{
		public OracleDataSchema(DBConnectionInfo dbConnectionInfo) : base(dbConnectionInfo)
		{
		}

        protected override MideNor.Tables GetTables(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new DataTables(ds, _dbConnectionInfo);
        }

        protected override MideNor.Columns GetColumns(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new DataColumns(ds, _dbConnectionInfo);
        }

        protected override MideNor.Constraints GetConstraints(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new DataConstraints(ds, _dbConnectionInfo);
        }

        protected override MideNor.ConstraintColumns GetConstraintColumns(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new DataConstraintColumns(ds, _dbConnectionInfo);
        }
	}
}
