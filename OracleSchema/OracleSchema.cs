/*
 * Supplies DatabaseSchema with an Oracle reader for each catalog area: tables, views, columns,
 * routines, parameters, constraints, constraint columns, indexes, index columns, triggers and
 * schemes. Every factory passes on the DataSet it receives, so all readers fill tables in the same
 * DataSet. Each reader is built from the connection info the constructor stored.
 */
using System.Data;
using MideNor;
using Common;

namespace OracleSchema
{
	public class OracleSchema : DatabaseSchema
	{
		public OracleSchema(DBConnectionInfo dbConnectionInfo) : base(dbConnectionInfo)
		{
		}

        /// <summary>
        /// Return types are written as MideNor types because inside this namespace a bare name such
        /// as Tables resolves to the OracleSchema type first. That way the new expressions build
        /// the Oracle readers while the signatures still match the base class.
        /// </summary>
        protected override MideNor.Tables GetTables(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new Tables(ds, _dbConnectionInfo);
        }

        protected override MideNor.Views GetViews(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new Views(ds, _dbConnectionInfo);
        }

        protected override MideNor.Columns GetColumns(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new Columns(ds, _dbConnectionInfo);        }

        protected override MideNor.Routines GetRoutines(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new Routines(ds, _dbConnectionInfo);
        }

        protected override MideNor.Parameters GetParameters(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new Parameters(ds, _dbConnectionInfo);
        }

        protected override MideNor.Constraints GetConstraints(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new Constraints(ds, _dbConnectionInfo);
        }

        protected override MideNor.ConstraintColumns GetConstraintColumns(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new ConstraintColumns(ds, _dbConnectionInfo);
        }

        protected override MideNor.Indexes GetIndexes(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new Indexes(ds, _dbConnectionInfo);
        }

        protected override MideNor.IndexColumns GetIndexColumns(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new IndexColumns(ds, _dbConnectionInfo);
        }


        protected override MideNor.Triggers GetTriggers(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new Triggers(ds, _dbConnectionInfo);
        }


        protected override MideNor.Schemes GetSchemes(DataSet ds, DBConnectionInfo cnInfo)
        {
            return new Schemes (ds, _dbConnectionInfo);
        }

	}
}
