/*
 * Loads database catalog metadata (functions, index columns, indexes, parameters, routines,
 * schemas, tables, triggers and views) into named DataTables of a DataSet, then gives each table a
 * primary key. Each abstract reader's Fill asks the subclass for an adapter through
 * GetDataAdapter, hands it to Execute, and then looks up the table named by _tableName.ToString()
 * in _ds to set the key. Fill therefore relies on Execute leaving a table of that name, with the
 * key columns, in _ds. Passing one DataSet to several readers through the two-argument
 * constructors lets them all fill tables in the same set. Tables1 is concrete and runs its own
 * INFORMATION_SCHEMA query.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Common;

namespace MideNor
{
    /// <summary>
    /// Reads functions into a table named from DBObjectType.FUNCTIONS, keyed by schema and routine
    /// name.
    /// </summary>
    public abstract class Functions
    {
        protected DataSet _ds;
        protected string _sql;
        protected DBObjectType _tableName = DBObjectType.FUNCTIONS;
        /// <summary>
        /// Size of the key array built in Fill; it must equal the number of key columns assigned
        /// there, two here.
        /// </summary>
        protected int _PKLength = 2;
        protected DBConnectionInfo _connectionInfo;

        public Functions(DBConnectionInfo connectionInfo)
        {
            _ds = new DataSet(); _connectionInfo = connectionInfo;
        }
        /// <summary>
        /// Shares a caller's DataSet, so this reader's table is added next to tables filled by
        /// other readers.
        /// </summary>
        public Functions(DataSet ds, DBConnectionInfo connectionInfo)
        {
            _ds = ds; _connectionInfo = connectionInfo;
        }
        public DataSet DataSet { get { return _ds; } set { _ds = value; } }

        protected abstract IDbDataAdapter GetDataAdapter();
        protected abstract void Execute(IDbDataAdapter da);

        /// <summary>
        /// The table lookup below returns null when Execute did not create the table, so the key
        /// assignment then fails with a NullReferenceException.
        /// </summary>
        public void Fill()
        {
            IDbDataAdapter da = GetDataAdapter();
            string tableName = _tableName.ToString();

            Execute(da);

            // Setting PrimaryKey adds a uniqueness constraint, so the filled rows must not repeat
            // a (ROUTINE_SCHEMA, ROUTINE_NAME) pair.
            DataColumn[] key = new DataColumn[_PKLength];
            key[0] = _ds.Tables[tableName].Columns["ROUTINE_SCHEMA"];
            key[1] = _ds.Tables[tableName].Columns["ROUTINE_NAME"];
            _ds.Tables[tableName].PrimaryKey = key;
        }

        public DBObjectType TableName { get { return _tableName; } }
    }

    /// <summary>
    /// Reads index columns; each row is one column of one index, so the key needs all four
    /// identifying columns.
    /// </summary>
    public abstract class IndexColumns
    {
        protected DataSet _ds;
        protected string _sql;
        protected DBConnectionInfo _connectionInfo;
        protected DBObjectType _tableName = DBObjectType.INDEX_COLUMNS;
        protected int _PKLength = 4;

        /// <summary>
        /// Leaves _ds null, so a DataSet must be assigned through the DataSet property, or by
        /// Execute, before Fill reads from it.
        /// </summary>
        public IndexColumns(DBConnectionInfo connectionInfo)
        {
            _connectionInfo = connectionInfo;
        }

        public IndexColumns(DataSet ds, DBConnectionInfo connectionInfo)
        {
            _ds = ds; _connectionInfo = connectionInfo;
        }

        public DataSet DataSet { get { return _ds; } set { _ds = value; } }
        protected abstract IDbDataAdapter GetDataAdapter();
        protected abstract void Execute(IDbDataAdapter da);

        public void Fill()
        {
            IDbDataAdapter da = GetDataAdapter();
            string tableName = _tableName.ToString();
            
            Execute(da);

            DataColumn[] key = new DataColumn[_PKLength];
            key[0] = _ds.Tables[tableName].Columns["TABLE_SCHEMA"];
            key[1] = _ds.Tables[tableName].Columns["TABLE_NAME"];
            key[2] = _ds.Tables[tableName].Columns["INDEX_NAME"];
            key[3] = _ds.Tables[tableName].Columns["COLUMN_NAME"];
            _ds.Tables[tableName].PrimaryKey = key;
        }

        public DBObjectType TableName { get { return _tableName; } }
    }

    /// <summary>
    /// Reads indexes either through the subclass adapter (Fill()) or, on SQL Server only, through
    /// sp_helpindex for one table (Fill(string)).
    /// </summary>
    public abstract class Indexes
    {
        protected DataSet _ds;
        protected string _sql;
        protected DBObjectType _tableName = DBObjectType.INDEXES;
        protected DBConnectionInfo _connectionInfo;
        protected int _PKLength = 3;

        public Indexes(DBConnectionInfo connectionInfo)
        {
            _connectionInfo = connectionInfo;
        }

        public Indexes(DataSet ds, DBConnectionInfo connectionInfo)
        {
            _ds = ds; _connectionInfo = connectionInfo;
        }
        public DataSet DataSet { get { return _ds; } set { _ds = value; } }
        protected abstract IDbDataAdapter GetDataAdapter();
        protected abstract void Execute(IDbDataAdapter da);

        /// <summary>
        /// Does not use GetDataAdapter or Execute; it builds its own SqlDataAdapter and stores the
        /// result under the INDEXES table name without setting a key.
        /// </summary>
        public void Fill(string tableName)
        {
            switch (_connectionInfo.serverType)
            {
                case DBServerType.SQLServer:
                    // Replaces _ds with a new DataSet, so a DataSet passed in or set earlier no
                    // longer receives this result.
                    _ds = new DataSet();
                    using (SqlConnection cn = new SqlConnection(_connectionInfo.connectionString))
                    {
                        cn.Open();
                        SqlCommand cmd = new SqlCommand("sp_helpindex", cn);
                        cmd.CommandType = CommandType.StoredProcedure;
                        SqlParameter inputParameter = new SqlParameter("@objname", SqlDbType.NVarChar, 776);
                        inputParameter.Direction = ParameterDirection.Input;
                        inputParameter.Value = tableName;
                        cmd.Parameters.Add(inputParameter);
                        SqlDataAdapter da = new SqlDataAdapter(cmd);

                        string tableNm = (_tableName).ToString();
                        // Any exception from the fill is caught and dropped, so on failure the new
                        // DataSet simply lacks the table or holds only what was read before the
                        // error.
                        try
                        {
                            da.Fill(_ds, tableNm);
                        }
                        catch (Exception)
                        {
                        }
                        if (cn.State == ConnectionState.Open)
                            cn.Close();
                        cmd.Dispose();
                        da.Dispose();
                    }
                    break;
                // Oracle and MySql take no action, leaving _ds as it was.
                case DBServerType.Oracle:
                    break;
                case DBServerType.MySql: 
                    break;
            }
        }

        public void Fill()
        {
            IDbDataAdapter da = GetDataAdapter();
            string tableName = _tableName.ToString();

            Execute(da);

            // Keys on schema, table and index name; INDEX_COLUMNS adds COLUMN_NAME because one
            // index spans several rows there.
            DataColumn[] key = new DataColumn[_PKLength];
            key[0] = _ds.Tables[tableName].Columns["TABLE_SCHEMA"];
            key[1] = _ds.Tables[tableName].Columns["TABLE_NAME"];
            key[2] = _ds.Tables[tableName].Columns["INDEX_NAME"];
            _ds.Tables[tableName].PrimaryKey = key;
        }

        public DBObjectType TableName { get { return _tableName; } }
    }

    /// <summary>
    /// Reads routine parameters into a table named by the plain string "PARAMETERS" instead of a
    /// DBObjectType value.
    /// </summary>
    public abstract class Parameters
    {
        protected DataSet _ds;
        protected string _sql;
        protected int _PKLength = 3;
        /// <summary>
        /// Being a string, ToString in Fill returns it unchanged, and TableName returns a string
        /// unlike the other readers.
        /// </summary>
        protected string _tableName = "PARAMETERS";
        protected DBConnectionInfo _connectionInfo;

        public Parameters(DBConnectionInfo connectionInfo)
        {
            _ds = new DataSet(); _connectionInfo = connectionInfo;
        }
        public Parameters(DataSet ds, DBConnectionInfo connectionInfo)
        {
            _ds = ds; _connectionInfo = connectionInfo;
        }
        public DataSet DataSet { get { return _ds; } set { _ds = value; } }
        protected abstract IDbDataAdapter GetDataAdapter();
        protected abstract void Execute(IDbDataAdapter da);

        public void Fill()
        {
            IDbDataAdapter da = GetDataAdapter();
            string tableName = _tableName.ToString();

            Execute(da);
            // Unlike the other readers, a missing table is tolerated here: Fill returns without a
            // key.
            if (_ds.Tables[tableName] != null)
            {
                DataColumn[] key = new DataColumn[_PKLength];
                key[0] = _ds.Tables[tableName].Columns["SPECIFIC_SCHEMA"];
                key[1] = _ds.Tables[tableName].Columns["SPECIFIC_NAME"];
                // ORDINAL_POSITION separates the parameters of one routine, so a routine with
                // three parameters yields three rows sharing schema and name.
                key[2] = _ds.Tables[tableName].Columns["ORDINAL_POSITION"];
                _ds.Tables[tableName].PrimaryKey = key;
            }
        }

        public string TableName { get { return _tableName; } }
    }

    /// <summary>
    /// Reads routines into the ROUTINES table, keyed the same way as the functions table.
    /// </summary>
    public abstract class Routines
    {
        protected DataSet _ds;
        protected string _sql;
        protected DBObjectType _tableName = DBObjectType.ROUTINES;
        protected DBConnectionInfo _connectionInfo;
        protected int _PKLength = 2;

        public Routines(DBConnectionInfo connectionInfo)
        {
            _ds = new DataSet(); _connectionInfo = connectionInfo;
        }

        public Routines(DataSet ds, DBConnectionInfo connectionInfo)
        {
            _ds = ds; _connectionInfo = connectionInfo;
        }

        public DataSet DataSet { get { return _ds; } set { _ds = value; } }
        protected abstract IDbDataAdapter GetDataAdapter();
        protected abstract void Execute(IDbDataAdapter da);

        public void Fill()
        {
            IDbDataAdapter da = GetDataAdapter();
            string tableName = _tableName.ToString();

            Execute(da);

            DataColumn[] key = new DataColumn[_PKLength];
            key[0] = _ds.Tables[tableName].Columns["ROUTINE_SCHEMA"];
            key[1] = _ds.Tables[tableName].Columns["ROUTINE_NAME"];
            _ds.Tables[tableName].PrimaryKey = key;
        }

        public DBObjectType TableName { get { return _tableName; } }
    }

    /// <summary>
    /// Reads schemas, keyed by SCHEMA_NAME alone.
    /// </summary>
    public abstract class Schemes
    {
        protected DataSet _ds;
        protected string _sql;
        protected DBObjectType _tableName = DBObjectType.SCHEMES;
        protected DBConnectionInfo _connectionInfo;
        protected int _PKLength = 1;

        public Schemes(DBConnectionInfo connectionInfo)
        {
            _ds = new DataSet(); _connectionInfo = connectionInfo;
        }

        public Schemes(DataSet ds, DBConnectionInfo connectionInfo)
        {
            _ds = ds; _connectionInfo = connectionInfo;
        }

        public DataSet DataSet { get { return _ds; } set { _ds = value; } }
        protected abstract IDbDataAdapter GetDataAdapter();
        protected abstract void Execute(IDbDataAdapter da);

        public void Fill()
        {
            IDbDataAdapter da = GetDataAdapter();
            string tableName = _tableName.ToString();

            Execute(da);

            DataColumn[] key = new DataColumn[_PKLength];
            key[0] = _ds.Tables[tableName].Columns["SCHEMA_NAME"];
            _ds.Tables[tableName].PrimaryKey = key;
        }

        public DBObjectType TableName { get { return _tableName; } }
    }

    /// <summary>
    /// Reads tables, keyed by schema and table name.
    /// </summary>
    public abstract class Tables
    {
        protected DataSet _ds;
        protected string _sql;
        /// <summary>
        /// No initializer: it keeps the default DBObjectType value unless a subclass assigns one,
        /// and that value's name becomes the DataTable name in Fill.
        /// </summary>
        protected DBObjectType _tableName;
        protected DBConnectionInfo _connectionInfo;
        protected int _PKLength = 2;

        public Tables(DBConnectionInfo connectionInfo)
        {
            _ds = new DataSet(); _connectionInfo = connectionInfo;
        }
        public Tables(DataSet ds, DBConnectionInfo connectionInfo)
        {
            _ds = ds; _connectionInfo = connectionInfo;
        }
        public DataSet DataSet { get { return _ds; } set { _ds = value; } }
        protected abstract IDbDataAdapter GetDataAdapter();
        protected abstract void Execute(IDbDataAdapter da);
        public DBObjectType TableName { get { return _tableName; } }

        public void Fill()
        {
            IDbDataAdapter da = GetDataAdapter();
            string tableName = _tableName.ToString();

            Execute(da);

            DataColumn[] key = new DataColumn[_PKLength];
            key[0] = _ds.Tables[tableName].Columns["TABLE_SCHEMA"];
            key[1] = _ds.Tables[tableName].Columns["TABLE_NAME"];
            _ds.Tables[tableName].PrimaryKey = key;
        }
    }

    /// <summary>
    /// Concrete table reader that needs no subclass: it runs the query in _sql directly against the
    /// connection string.
    /// </summary>
    public class Tables1
    {
        protected DataSet _ds;
        /// <summary>
        /// Adds a constant COMPARED column to every row alongside the schema, name and type of each
        /// table.
        /// </summary>
        protected string _sql = @"select 
									TABLE_SCHEMA,
									TABLE_NAME,
									TABLE_TYPE,
									2 as COMPARED
								from INFORMATION_SCHEMA.TABLES 
								order by TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME";

        /// <summary>
        /// Not assigned in this class, so Fill names the table after the default DBObjectType value
        /// unless a subclass sets it.
        /// </summary>
        protected DBObjectType _tableName;
        protected DBConnectionInfo _connectionInfo;
        protected int _PKLength = 2;

        public Tables1(DBConnectionInfo connectionInfo)
        {
            _ds = new DataSet(); _connectionInfo = connectionInfo;
        }
        public Tables1(DataSet ds, DBConnectionInfo connectionInfo)
        {
            _ds = ds; _connectionInfo = connectionInfo;
        }
        public DataSet DataSet { get { return _ds; } set { _ds = value; } }

        /// <summary>
        /// SqlDataAdapter opens and closes its own connection for the fill; when the table already
        /// has a primary key from an earlier call, rows with a matching key are refreshed rather
        /// than added again.
        /// </summary>
        public void Fill()
        {
            // Uses SqlDataAdapter regardless of _connectionInfo.serverType, so the connection
            // string must be a SQL Server one.
            SqlDataAdapter da = new SqlDataAdapter(_sql, _connectionInfo.connectionString);
            string tableName = _tableName.ToString();

            da.Fill(_ds, tableName);

            DataColumn[] key = new DataColumn[_PKLength];
            key[0] = _ds.Tables[tableName].Columns["TABLE_SCHEMA"];
            key[1] = _ds.Tables[tableName].Columns["TABLE_NAME"];
            _ds.Tables[tableName].PrimaryKey = key;
        }

        public DBObjectType TableName { get { return _tableName; } }
    }

    /// <summary>
    /// Reads triggers, keyed by TRIGGER_NAME only, so trigger names must be unique across the whole
    /// result.
    /// </summary>
    public abstract class Triggers
    {
        protected DataSet _ds;
        protected string _sql;
        protected DBObjectType _tableName = DBObjectType.TRIGGERS;
        protected DBConnectionInfo _connectionInfo;
        protected int _PKLength = 1;
        
        public Triggers(DBConnectionInfo connectionInfo)
        {
            _ds = new DataSet(); _connectionInfo = connectionInfo;
        }
        public Triggers(DataSet ds, DBConnectionInfo connectionInfo)
        {
            _ds = ds; _connectionInfo = connectionInfo;
        }

        public DataSet DataSet { get { return _ds; } set { _ds = value; } }
        protected abstract IDbDataAdapter GetDataAdapter();
        protected abstract void Execute(IDbDataAdapter da);

        public void Fill()
        {
            IDbDataAdapter da = GetDataAdapter();
            string tableName = _tableName.ToString();

            Execute(da);

            DataColumn[] key = new DataColumn[_PKLength];
            key[0] = _ds.Tables[tableName].Columns["TRIGGER_NAME"];
            _ds.Tables[tableName].PrimaryKey = key;
        }

        public DBObjectType TableName { get { return _tableName; } }
    }

    /// <summary>
    /// Reads views, keyed by schema and view name like the tables reader.
    /// </summary>
    public abstract class Views
    {
        protected DataSet _ds;
        protected string _sql;
        protected DBObjectType _tableName = DBObjectType.VIEWS;
        protected DBConnectionInfo _connectionInfo;
        protected int _PKLength = 2;
      
        public Views(DBConnectionInfo connectionInfo)
        {
            _ds = new DataSet(); _connectionInfo = connectionInfo;
        }
        public Views(DataSet ds, DBConnectionInfo connectionInfo)
        {
            _ds = ds; _connectionInfo = connectionInfo;
        }
      
        public DataSet DataSet { get { return _ds; } set { _ds = value; } }
        protected abstract IDbDataAdapter GetDataAdapter();
        protected abstract void Execute(IDbDataAdapter da);

        public void Fill()
        {
            IDbDataAdapter da = GetDataAdapter();
            string tableName = _tableName.ToString();

            Execute(da);

            DataColumn[] key = new DataColumn[_PKLength];
            key[0] = _ds.Tables[tableName].Columns["TABLE_SCHEMA"];
            key[1] = _ds.Tables[tableName].Columns["TABLE_NAME"];
            _ds.Tables[tableName].PrimaryKey = key;
        }

        public DBObjectType TableName { get { return _tableName; } }
    }

    /// <summary>
    /// Exposes the DBConnectionInfo an implementer works against.
    /// </summary>
    public interface IConnectionInfo
    {
        DBConnectionInfo ConnectionInfo { get; }
    }

    /// <summary>
    /// Counts added and modified objects per kind; as a struct its fields start at zero, and a copy
    /// passed by value does not see increments made to the original.
    /// </summary>
    public struct SummaryStatistics
    {
        public int TablesAdded;
        public int TablesModified;
        public int ViewsAdded;
        public int ViewsModified;
        public int SprocsAdded;
        public int SprocsModified;
        public int FunctionsAdded;
        public int FunctionsModified;
        public int TriggersAdded;
        public int TriggersModified;
    }
}
