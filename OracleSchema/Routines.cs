/*
 * Lists the user's stored source objects from USER_SOURCE and fills in each one's full text.
 * Execute first fills the routine list, then reads every source line into a separate table and
 * turns those rows into RoutineDefinition objects. For each routine row it joins the lines that
 * share its name and type into ROUTINE_DEFINITION.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Collections.Generic;

using Common;
using MideNor;

namespace OracleSchema
{
	public class Routines : MideNor.Routines
	{
		/// <summary>
		/// GROUP BY NAME, TYPE yields one row per object, with ROUTINE_DEFINITION left NULL here
		/// for Execute to fill.
		/// </summary>
		protected string _sql =
			@"SELECT 'USERS' AS ROUTINE_SCHEMA, NAME AS ROUTINE_NAME, TYPE AS ROUTINE_TYPE,
NULL AS CHARACTER_MAXIMUM_LENGTH,
NULL AS NUMERIC_PRECISION,
NULL AS NUMERIC_SCALE,
NULL AS DATA_TYPE, 
NULL AS ROUTINE_BODY,
NULL AS PARAM_LIST,
NULL AS ROUTINE_DEFINITION,
2 AS COMPARED 
FROM USER_SOURCE GROUP BY NAME, TYPE ORDER BY TYPE, NAME";

		public Routines(DBConnectionInfo connectionInfo) : base(connectionInfo)
		{

		}

		public Routines(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo)
		{

		}

        protected override IDbDataAdapter GetDataAdapter()
        {
            return new OracleDataAdapter(_sql, _connectionInfo.connectionString);
        }

        protected override void Execute(IDbDataAdapter da)
		{
			((OracleDataAdapter)da).Fill(_ds, _tableName.ToString());
			DataTable dt = new DataTable("ROUTINE_BODIES");
			// Ordering by LINE within each name and type puts the lines in source order. FindAll
			// keeps list order, so the joined text reads from top to bottom.
			string sqlRoutineBodies = "SELECT LINE, TYPE AS ROUTINE_TYPE, NAME AS ROUTINE_NAME, TEXT AS ROUTINE_DEFINITION FROM USER_SOURCE ORDER BY ROUTINE_TYPE, ROUTINE_NAME, LINE";
			
			OracleDataAdapter adapter = new OracleDataAdapter(sqlRoutineBodies, _connectionInfo.connectionString);
			adapter.Fill(dt);

            List<RoutineDefinition> definitions = GetListRoutineDefinitions(dt);
            
            System.Predicate<RoutineDefinition> p;

            List<RoutineDefinition> definition;

            string defBody;
            string spName = string.Empty;
            string spType = string.Empty;
            // The predicate is built once and captures spName and spType as variables, so each
            // FindAll sees the values set for the current row.
            p = new System.Predicate<RoutineDefinition>(df => df.Name == spName && df.RoutineType == spType);
			foreach (DataRow row in _ds.Tables[_tableName.ToString()].Rows)
			{
				spName = row["ROUTINE_NAME"].ToString();
                spType = row["ROUTINE_TYPE"].ToString();
                definition = definitions.FindAll(p);
                
                // A routine with no matching lines gets an empty string.
                defBody = GetRoutineDefinition(definition);
				row["ROUTINE_DEFINITION"] = defBody;
			}
           

        }

        private string GetRoutineDefinition(List<RoutineDefinition> def)
        {
            string defBody = string.Empty;
            foreach (RoutineDefinition defItem in def)
            {
                defBody += defItem.Definition;
            }

            return defBody;
        }

        private List<RoutineDefinition> GetListRoutineDefinitions(DataTable dt)
        {
            List<RoutineDefinition> definitions = new List<RoutineDefinition>();
            foreach (DataRow row in dt.Rows)
            {
                string name = row["ROUTINE_NAME"].ToString();
                string type = row["ROUTINE_TYPE"].ToString();
                string def = row["ROUTINE_DEFINITION"].ToString().Replace("\n", System.Environment.NewLine);
                int line = Convert.ToInt32(row["LINE"].ToString());
                RoutineDefinition definition = new RoutineDefinition(line, name, type, def);
                definitions.Add(definition);
            }

            return definitions;
        }
	}

    /// <summary>
    /// Holds one USER_SOURCE line together with the name and type of the object it belongs to.
    /// </summary>
    internal class RoutineDefinition
    {
        public int Line;
        public string Name;
        public string RoutineType;
        public string Definition;

        public RoutineDefinition(int line, string name, string routineType, string definition)
        {
            Line = line;
            Name = name;
            RoutineType = routineType;
            Definition = definition;
        }
    }
}
