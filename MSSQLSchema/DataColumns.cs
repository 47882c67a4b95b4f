/*
 * Lists the columns of SQL Server base tables together with their primary key data. GetDataAdapter
 * builds a SqlDataAdapter from the query and the connection string. Execute casts its argument, so
 * it must get that adapter; it lifts the command timeout and fills the DataSet table named by
 * _tableName. Unlike Columns, it adds each column's primary key name and position and leaves out
 * views, user types and identity seeds.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Common;

namespace MSSQLSchema
{
    /// <summary>
    /// Loads column metadata for base tables only, with primary key position, identity, computed
    /// and rowguid flags, into the dataset table named by the base class.
    /// </summary>
    public class DataColumns : MideNor.Columns
    {
        protected string _sql = @"if PATINDEX('%8.00%', @@version) = 0
select 								
									C.TABLE_SCHEMA,
									C.TABLE_NAME,
									C.COLUMN_NAME,
									TC.constraint_name,
									C.ORDINAL_POSITION,
									K.ORDINAL_POSITION as PK_POSITION,
									COLUMN_DEFAULT,
									C.IS_NULLABLE,
									DATA_TYPE,
									CHARACTER_MAXIMUM_LENGTH,
									CHARACTER_OCTET_LENGTH,
									NUMERIC_PRECISION,
									null as NUMERIC_PRECISION_RADIX,
									NUMERIC_SCALE,
									DATETIME_PRECISION,
									CHARACTER_SET_CATALOG,
									CHARACTER_SET_SCHEMA,
									CHARACTER_SET_NAME,
									COLLATION_CATALOG,
									COLLATION_SCHEMA,
									C.COLLATION_NAME,
									null as COLUMN_TYPE,
									null as EXTRA,
									DOMAIN_CATALOG,
									DOMAIN_SCHEMA,
									DOMAIN_NAME,
									SC.IS_ROWGUIDCOL,
									SC.IS_COMPUTED, 
									IC.IS_IDENTITY,
									2 as COMPARED
					FROM INFORMATION_SCHEMA.[COLUMNS] C inner join INFORMATION_SCHEMA.[TABLES] T on C.[TABLE_CATALOG] = T.[TABLE_CATALOG]
							and C.[TABLE_SCHEMA] = T.[TABLE_SCHEMA] and C.[TABLE_NAME] = T.[TABLE_NAME] and T.[TABLE_TYPE] = 'BASE TABLE'
					INNER JOIN [sys].[schemas] S ON C.[TABLE_SCHEMA] = S.[name]
                    INNER JOIN [sys].[tables] ST ON S.[schema_id] = ST.[schema_id] AND C.[TABLE_NAME] = ST.[name]
	                INNER JOIN [sys].[columns] SC ON SC.[object_id] = ST.[object_id] AND SC.[column_id] = C.[ORDINAL_POSITION]
	                LEFT OUTER JOIN [sys].[identity_columns] IC ON ST.[object_id] = IC.[object_id] AND C.[COLUMN_NAME] = IC.[name]
					LEFT OUTER JOIN INFORMATION_SCHEMA.[TABLE_CONSTRAINTS] TC on T.[TABLE_CATALOG] = TC.[TABLE_CATALOG] and T.[TABLE_SCHEMA] = TC.[TABLE_SCHEMA]
						and T.[TABLE_NAME] = TC.[TABLE_NAME] and TC.[CONSTRAINT_TYPE] = 'PRIMARY KEY'
					LEFT OUTER JOIN INFORMATION_SCHEMA.[KEY_COLUMN_USAGE] K on C.[TABLE_CATALOG] = K.[TABLE_CATALOG] and C.[TABLE_SCHEMA] = K.[TABLE_SCHEMA]
						and C.[TABLE_NAME] = K.[TABLE_NAME] and C.[COLUMN_NAME] = K.[COLUMN_NAME] and TC.[CONSTRAINT_NAME] = K.[CONSTRAINT_NAME]
else 
select 
									c.TABLE_SCHEMA,
									c.TABLE_NAME,
									c.COLUMN_NAME,
									tc.constraint_name,
									c.ORDINAL_POSITION,
									k.ORDINAL_POSITION as PK_POSITION,
									COLUMN_DEFAULT,
									C.IS_NULLABLE,
									DATA_TYPE,
									CHARACTER_MAXIMUM_LENGTH,
									CHARACTER_OCTET_LENGTH,
									NUMERIC_PRECISION,
									null as NUMERIC_PRECISION_RADIX,
									NUMERIC_SCALE,
									DATETIME_PRECISION,
									CHARACTER_SET_CATALOG,
									CHARACTER_SET_SCHEMA,
									CHARACTER_SET_NAME,
									COLLATION_CATALOG,
									COLLATION_SCHEMA,
									C.COLLATION_NAME,
									null as COLUMN_TYPE,
									null as EXTRA,
									DOMAIN_CATALOG,
									DOMAIN_SCHEMA,
									DOMAIN_NAME,
									0 as IS_ROWGUIDCOL, 
                                    SC.ISCOMPUTED as  IS_COMPUTED, 
                                    SC.COLSTAT & 1 AS IS_IDENTITY, 
									2 as COMPARED
					FROM INFORMATION_SCHEMA.COLUMNS c inner join INFORMATION_SCHEMA.TABLES t on c.table_catalog = t.table_catalog
							and c.table_schema = t.table_schema and c.table_name = t.table_name and t.table_type = 'BASE TABLE'
					INNER JOIN SYSOBJECTS ST ON  C.TABLE_NAME = ST.[NAME] and USER_NAME(ST.[UID]) = C.TABLE_SCHEMA and ST.[TYPE] = 'U'
	                INNER JOIN SYSCOLUMNS SC ON ST.[ID] = SC.[ID] AND SC.[COLID] = C.[ORDINAL_POSITION]
					LEFT OUTER JOIN information_Schema.table_Constraints tc on t.table_catalog = tc.table_catalog and t.table_schema = tc.table_schema
						and t.table_name = tc.table_name and tc.constraint_type = 'PRIMARY KEY'
					LEFT OUTER JOIN information_schema.key_column_usage k on c.table_catalog = k.table_catalog and c.table_Schema = k.table_schema
						and c.table_name = k.table_name and c.column_name = k.column_name and tc.constraint_name = k.constraint_name";

        public DataColumns(DBConnectionInfo connectionInfo) : base(connectionInfo) { }
        public DataColumns(DataSet ds, DBConnectionInfo connectionInfo) : base(ds, connectionInfo) { }

        protected override IDbDataAdapter GetDataAdapter()
        {
			// The adapter gets the connection string rather than an open connection, so Fill opens
			// and closes the connection itself.
			return new SqlDataAdapter(this._sql, this._connectionInfo.connectionString);
        }

        /// <summary>
        /// The timeout is set on the adapter's SelectCommand before Fill. A value of 0 removes the
        /// time limit, so a large catalog is read to the end.
        /// </summary>
        protected override void Execute(IDbDataAdapter da)
        {
			// A failure reaches the caller, which must not compare a partly filled table.
			try
			{
				((SqlDataAdapter)da).SelectCommand.CommandTimeout = 0;
				((SqlDataAdapter)da).Fill(_ds, this._tableName.ToString());
			}
			catch(Exception ex)
			{
				// A bare throw passes on the same exception with its original stack trace.
				throw;
			}
        }
    }
}
