/*
 * Lists each column of every constraint on the user's tables, with the column's data type and, for
 * foreign keys, the referenced table and column. The query lives in _sql, which the constructor
 * sets. GetDataAdapter wraps that query in an OracleDataAdapter, and Execute fills the DataSet
 * table named by _tableName.
 */
using System.Data;
using System.Data.OracleClient;
using MideNor;
using Common;

namespace OracleSchema
{
	public class ConstraintColumns : MideNor.ConstraintColumns
	{
		/// <summary>
		/// Assigned in the constructor rather than by an initializer; DataConstraintColumns hides
		/// it with its own field of the same name.
		/// </summary>
		protected string _sql;

		public ConstraintColumns(DBConnectionInfo connectionInfo) : this(new DataSet(), connectionInfo)
		{
		}

		public ConstraintColumns(DataSet ds, DBConnectionInfo connectionInfo)
            : base(ds, connectionInfo)
		{
			// The connection-only constructor comes here with a new DataSet, so every instance has
			// its query. C1 is matched on POSITION so that each
			// column of a composite foreign key pairs with the referenced key column in the same
			// position.
			_sql =
	@"SELECT L.TABLESPACE_NAME AS CONSTRAINT_SCHEMA, 
T.CONSTRAINT_NAME, 
L.TABLESPACE_NAME AS TABLE_SCHEMA, 
L.TABLE_NAME, 
CASE T.CONSTRAINT_TYPE
	WHEN 'P' THEN 'PRIMARY KEY'
	WHEN 'C' THEN 'CHECK'
	WHEN 'R' THEN 'FOREIGN KEY'
	WHEN 'U' THEN 'UNIQUE'
	ELSE T.CONSTRAINT_TYPE
END AS CONSTRAINT_TYPE, 
C.COLUMN_NAME, 
K.DATA_TYPE AS COLUMN_TYPE,
C.POSITION AS ORDINAL_POSITION,
T.SEARCH_CONDITION AS CHECK_CLAUSE,
CASE T.CONSTRAINT_TYPE
      WHEN 'R' THEN L1.TABLESPACE_NAME
      ELSE L.TABLESPACE_NAME
END AS PK_SCHEMA,
CASE T.CONSTRAINT_TYPE
      WHEN 'R' THEN L1.TABLE_NAME 
      ELSE L.TABLE_NAME 
END AS PK_TABLE, 
CASE T.CONSTRAINT_TYPE
      WHEN 'R' THEN C1.COLUMN_NAME
      ELSE C.COLUMN_NAME
END AS PK_COLUMN,
CASE T.CONSTRAINT_TYPE
      WHEN 'R' THEN L.TABLESPACE_NAME
      ELSE NULL
END AS FK_SCHEMA,
CASE T.CONSTRAINT_TYPE
      WHEN 'R' THEN L.TABLE_NAME 
      ELSE NULL
END AS FK_TABLE, 
CASE T.CONSTRAINT_TYPE
      WHEN 'R' THEN C.COLUMN_NAME
      ELSE NULL
END AS FK_COLUMN,
2 AS COMPARED
FROM USER_TABLES L INNER JOIN USER_CONSTRAINTS T ON L.TABLE_NAME = T.TABLE_NAME
INNER JOIN USER_CONS_COLUMNS C ON T.CONSTRAINT_NAME = C.CONSTRAINT_NAME
INNER JOIN USER_TAB_COLUMNS K ON C.TABLE_NAME = K.TABLE_NAME  AND C.COLUMN_NAME = K.COLUMN_NAME
LEFT OUTER JOIN USER_CONSTRAINTS T1 ON T.R_CONSTRAINT_NAME = T1.CONSTRAINT_NAME AND T.OWNER = T1.OWNER
LEFT OUTER JOIN USER_TABLES L1 ON L1.TABLE_NAME = T1.TABLE_NAME
LEFT OUTER JOIN USER_CONS_COLUMNS C1 ON T1.CONSTRAINT_NAME = C1.CONSTRAINT_NAME AND C.POSITION = C1.POSITION
LEFT OUTER JOIN USER_TAB_COLUMNS K1 ON C1.TABLE_NAME = K1.TABLE_NAME  AND C1.COLUMN_NAME = K1.COLUMN_NAME";
		}


        /// <summary>
        /// The query's CASE columns read both sides of a foreign key. For ORDERS(CUST_ID)
        /// referencing CUSTOMERS(ID), the row has PK_TABLE CUSTOMERS and PK_COLUMN ID, and FK_TABLE
        /// ORDERS and FK_COLUMN CUST_ID. For other constraint types the PK_ columns repeat the
        /// constraint's own table and column, and the FK_ columns are NULL.
        /// </summary>
        protected override IDbDataAdapter GetDataAdapter()
        {
            return new OracleDataAdapter(_sql, _connectionInfo.connectionString);
        }

        protected override void Execute(IDbDataAdapter da)
        {
            ((OracleDataAdapter)da).Fill(_ds, _tableName.ToString());
        }

	}
}
