/*
 * Reads one database's catalog into a DataSet, compares it with a second instance and builds a
 * difference script for each side. A subclass supplies one reader per catalog table. Initialize
 * fills the tables the Compare flags select, links them with DataRelations and turns the rows into
 * Table, View, StoredProcedure, Function, Trigger and Schema objects. CompareTo matches both
 * DataSets' rows by primary key and writes a ComparedEnum mark into each COMPARED column on both
 * sides. It then rebuilds both sides' object lists and collects their scripts into SQL and
 * SyncCmd. Set the flags before Initialize, and initialize both instances before CompareTo.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using Common;
using Common.Collections;

namespace MideNor
{
  /// <summary>
  /// Abstract base whose subclass only has to provide the eleven catalog readers; everything after
  /// reading, from relations to scripts, is done here on the DataSet those readers fill.
  /// </summary>
  [Serializable]
  public  abstract class DatabaseSchema : IComparable, IConnectionInfo
  {
    #region private and protected fields

    /// <summary>
    /// One DataTable per catalog object type, named by DBObjectType.ToString(), each carrying a
    /// COMPARED column that holds a ComparedEnum value as its integer digits; replaced wholesale by
    /// every Initialize call.
    /// </summary>
    protected DataSet _ds;
    protected DBConnectionInfo _dbConnectionInfo;
    /// <summary>
    /// Connection of the instance last compared with; set only by CompareTo and read by the script
    /// header, so it stays null until a comparison has run.
    /// </summary>
    protected DBConnectionInfo _dbCompareToConnectionInfo;
    /// <summary>
    /// Script mode for scripts produced by this side; the constructor sets a same-server value, and
    /// CompareTo and GetSQLDiffScript(DatabaseSchema) replace it with the pair mode for this server
    /// against the other.
    /// </summary>
    protected ScriptMode _mode;
    /// <summary>
    /// Mode for the opposite direction (other server against this one), handed to the other
    /// instance's CreateCollection so its objects are built for its own direction.
    /// </summary>
    protected ScriptMode _invertMode;
    /// <summary>
    /// Field comparer used by CompareRows and CompareTableColumns; each field is passed to it as a
    /// string.
    /// </summary>
    protected Comparator _comparator;

    public delegate void ComparingDelegate(object sender, VALRETECMessageEventArgs e);
    /// <summary>
    /// Raised once per catalog table as CompareTo walks this DataSet, and again before definitions
    /// are updated and scripts generated.
    /// </summary>
    public event ComparingDelegate Comparing;
    public delegate void ComparedDelegate(object sender, VALRETECMessageEventArgs e);
    /// <summary>
    /// Raised once at the end of a CompareTo that got past its initialization checks.
    /// </summary>
    public event ComparedDelegate Compared;
    public delegate void ReadingDelegate(object sender, VALRETECMessageEventArgs e);
    /// <summary>
    /// Raised with a progress text before each reading, relation and collection step of Initialize.
    /// </summary>
    public event ReadingDelegate Reading;
    public delegate void ReadingFinishedDelegate(object sender, VALRETECMessageEventArgs e);
    public event ReadingFinishedDelegate ReadingFinished;

    /// <summary>
    /// Selection flags, all off by default; Initialize uses them to decide which readers fill,
    /// which relations are built and which collections are made, and CompareTo uses them to decide
    /// which DataTables are matched.
    /// </summary>
    protected bool _compareTables = false;
    protected bool _compareViews = false;
    protected bool _compareColumns = false;
    protected bool _compareProcedures = false;
    protected bool _compareFunctions = false;
    protected bool _compareParameters = false;
    protected bool _compareConstraints = false;
    protected bool _compareIndexes = false;
    protected bool _compareTriggers = false;

    /// <summary>
    /// Set at the end of Initialize; CompareTo returns -1 without doing anything while either
    /// instance still has it false.
    /// </summary>
    protected bool _initialized = false;

    #region compare objects

    /// <summary>
    /// Object lists rebuilt from the DataSet by every CreateCollection call; they stay null until
    /// the first Initialize.
    /// </summary>
    private List<Table> _tables;
    private List<StoredProcedure> _storedProcedures;
    private List<Function> _functions;
    private List<View> _views;
    private List<Trigger> _triggers;
    private List<Schema> _schemes;

    #endregion

    /// <summary>
    /// Script text with RTF control words such as \par and \cf3; null until a script is generated,
    /// and recreated empty for both sides at the start of CompareTo.
    /// </summary>
    private StringBuilder _sql;
    /// <summary>
    /// The same script as separate statement texts in execution order; view, procedure, function
    /// and trigger entries keep their line breaks here, while _sql receives them as \par.
    /// </summary>
    private List<string> _syncCmd;
    
    #endregion

    #region abstract methods

    /// <summary>
    /// Each reader returns an object whose Fill loads its catalog table into the given DataSet;
    /// Initialize obtains all eleven first and fills only the selected ones afterwards.
    /// </summary>
    protected abstract Tables GetTables(DataSet ds, DBConnectionInfo cnInfo);
    protected abstract Views GetViews(DataSet ds, DBConnectionInfo cnInfo);
    protected abstract Columns GetColumns(DataSet ds, DBConnectionInfo cnInfo);
    protected abstract Routines GetRoutines(DataSet ds, DBConnectionInfo cnInfo);
    protected abstract Parameters GetParameters(DataSet ds, DBConnectionInfo cnInfo);
    protected abstract Constraints GetConstraints(DataSet ds, DBConnectionInfo cnInfo);
    protected abstract ConstraintColumns GetConstraintColumns(DataSet ds, DBConnectionInfo cnInfo);
    protected abstract Triggers GetTriggers(DataSet ds, DBConnectionInfo cnInfo);
    protected abstract Schemes GetSchemes(DataSet ds, DBConnectionInfo cnInfo);
    protected abstract Indexes GetIndexes(DataSet ds, DBConnectionInfo cnInfo);
    protected abstract IndexColumns GetIndexColumns(DataSet ds, DBConnectionInfo cnInfo);

    #endregion

    #region constructors

    /// <summary>
    /// Keeps the connection, takes the schema comparator and picks a same-server mode. A full
    /// comparison later needs Initialize on this and the other instance, then CompareTo.
    /// </summary>
    public DatabaseSchema(DBConnectionInfo dbConnectionInfo)
    {
      _dbConnectionInfo = dbConnectionInfo;
      _comparator = Comparator.GetSchemaComparator();

      // SQL Server and Oracle map to their same-server mode; MySQL gets UNDEFINED until CompareTo
      // picks a pair mode, and CheckIsCrossDatabase treats UNDEFINED as cross-database.
      switch (dbConnectionInfo.serverType)
      {
        case DBServerType.SQLServer:
          _mode = ScriptMode.MSSQL2MSSQL;
          break;
        case DBServerType.MySql:
          _mode = ScriptMode.UNDEFINED;
          break;
        case DBServerType.Oracle:
          _mode = ScriptMode.ORACLE2ORACLE;
          break;
      }            
    }

    #endregion

    #region properties

    public DBServerType ServerType
    {
        get { return _dbConnectionInfo.serverType; }
    }

    public DBConnectionInfo ConnectionInfo
    {
        get { return _dbConnectionInfo; }
    }

    /// <summary>
    /// Null until a script has been generated; CompareTo clears it on both sides before
    /// regenerating.
    /// </summary>
    public List<string> SyncCmd
    {
        get { return _syncCmd; }
    }


    #endregion

    #region public methods

    /// <summary>
    /// Builds a fresh DataSet, so calling it again throws away any marks from an earlier CompareTo.
    /// It fills the selected catalog tables, relates them and builds the object lists. All Compare
    /// flags must be set before the call, since a table not filled here cannot be compared later.
    /// </summary>
    public void Initialize()
    {
      // Every reader receives this same DataSet, which is what lets the relations below join
      // tables filled by different readers.
      _ds = new DataSet();

      Tables tables = GetTables(_ds, _dbConnectionInfo);
      Views views = GetViews(_ds, _dbConnectionInfo);
      Columns columns = GetColumns(_ds, _dbConnectionInfo);
      Routines routines = GetRoutines(_ds, _dbConnectionInfo);
      Parameters parameters = GetParameters(_ds, _dbConnectionInfo);
      Constraints constraints = GetConstraints(_ds, _dbConnectionInfo);
      ConstraintColumns constraintColumns = GetConstraintColumns(_ds, _dbConnectionInfo);
      Indexes indexes = GetIndexes(_ds, _dbConnectionInfo);
      IndexColumns indexColumns = GetIndexColumns(_ds, _dbConnectionInfo);
      Triggers triggers = GetTriggers(_ds, _dbConnectionInfo);
      Schemes schemes = GetSchemes(_ds, _dbConnectionInfo);
      
      if (_compareTables) 
      {
        if (Reading != null)
            Reading(this, new VALRETECMessageEventArgs("Reading tables..."));
        // Through the CompareTables setter the column and constraint flags are on as well, so
        // COLUMNS and CONSTRAINTS are filled too and the relations built below find their child
        // tables.
        tables.Fill();
      }

      if (_compareViews)
      {
        if (Reading != null)
            Reading(this, new VALRETECMessageEventArgs("Reading views..."));
        views.Fill();
      }

      if (_compareColumns)
      {
        if (Reading != null)
            Reading(this, new VALRETECMessageEventArgs("Reading columns..."));
        columns.Fill();
      }

      if (_compareConstraints)
      {
        if (Reading != null)
            Reading(this, new VALRETECMessageEventArgs("Reading constraints..."));
        // Both halves are filled together because FKConstraintsXConstraintColumns joins them and
        // CreateCollection reads constraint columns only through that relation.
        constraints.Fill();
        constraintColumns.Fill();
      }

      if (_compareProcedures) 
      {
        if (Reading != null)
            Reading(this, new VALRETECMessageEventArgs("Reading routines..."));
        // One routines fill serves both procedures and functions; DSStoredProcedures and
        // DSFunctions split it by ROUTINE_TYPE. Their parameters are read with them.
        routines.Fill();
        parameters.Fill();
      }

      // Index rows and their key columns are filled together; the relation built below links them
      // by schema, table and index name.
      if (_compareIndexes) {
        if (Reading != null)
            Reading(this, new VALRETECMessageEventArgs("Reading Indexes..."));
        indexes.Fill();
        indexColumns.Fill();
      }

      if (_compareTriggers)
      {
        if (Reading != null)
            Reading(this, new VALRETECMessageEventArgs("Reading triggers..."));
        triggers.Fill();
      }

      if (Reading != null)
            Reading(this, new VALRETECMessageEventArgs("Reading schemes..."));
      // Schemes are filled whatever the flags are, because CreateCollection always loads the
      // schema list from DSSchemes.
      schemes.Fill();

      if (Reading != null) 
                Reading(this, new VALRETECMessageEventArgs("Creating relations..."));

      #region create important relations

      // The relations depend on the readers having set primary keys on the parent tables. By
      // default, DataRelation also adds a foreign-key constraint, so every child row needs a
      // matching parent row. Failures of the first two relations are not caught and end Initialize
      // with an exception.
      if (_compareTables) {
        // Pairs positionally with the TABLES primary key, so that key must be schema first and
        // name second, the same order LockRow passes to Rows.Find.
        DataColumn[] columnKey = new DataColumn[2];
        columnKey[0] =
            _ds.Tables[DBObjectType.COLUMNS.ToString()].Columns["TABLE_SCHEMA"];
        columnKey[1] =
            _ds.Tables[DBObjectType.COLUMNS.ToString()].Columns["TABLE_NAME"];
        DataRelation FKTablesXColumns =
            new DataRelation("FKTablesXColumns",
            _ds.Tables[DBObjectType.TABLES.ToString()].PrimaryKey,
            columnKey);

        _ds.Relations.Add(FKTablesXColumns);

        DataColumn[] constraintKey = new DataColumn[2];
        constraintKey[0] =
            _ds.Tables[DBObjectType.CONSTRAINTS.ToString()].Columns[
                "TABLE_SCHEMA"];
        constraintKey[1] =
            _ds.Tables[DBObjectType.CONSTRAINTS.ToString()].Columns["TABLE_NAME"];
        DataRelation FKTablesXConstraints =
            new DataRelation("FKTablesXConstraints",
            _ds.Tables[DBObjectType.TABLES.ToString()].PrimaryKey,
            constraintKey);

        _ds.Relations.Add(FKTablesXConstraints);

        // Three child columns, so the CONSTRAINTS primary key must have exactly three columns in
        // the order constraint schema, constraint name, table name.
        DataColumn[] constraintColumnKey = new DataColumn[3];
        constraintColumnKey[0] =
            _ds.Tables[DBObjectType.CONSTRAINT_COLUMNS.ToString()].Columns[
                "CONSTRAINT_SCHEMA"];
        constraintColumnKey[1] =
            _ds.Tables[DBObjectType.CONSTRAINT_COLUMNS.ToString()].Columns[
                "CONSTRAINT_NAME"];
        constraintColumnKey[2] =
            _ds.Tables[DBObjectType.CONSTRAINT_COLUMNS.ToString()].Columns[
                "TABLE_NAME"];

        // Any failure to create or add this relation is swallowed, and Initialize goes on without
        // it.
        try {
          DataRelation FKConstraintsXConstraintColumns =
              new DataRelation("FKConstraintsXConstraintColumns",
              _ds.Tables[DBObjectType.CONSTRAINTS.ToString()].PrimaryKey,
              constraintColumnKey);

          _ds.Relations.Add(FKConstraintsXConstraintColumns);
        }
        catch (Exception) { }
      }

      // Index relations are built only when indexes are compared; their failures are swallowed,
      // like the constraint-column relation above.
      if (_compareIndexes) {
        DataColumn[] indexKey = new DataColumn[2];
        indexKey[0] =
            _ds.Tables[DBObjectType.INDEXES.ToString()].Columns["TABLE_SCHEMA"];
        indexKey[1] =
            _ds.Tables[DBObjectType.INDEXES.ToString()].Columns["TABLE_NAME"];
        // CreateCollection does not read this relation; it finds a table's indexes with a
        // row-filtered DataView on INDEXES instead.
        DataRelation FKTablesXIndexes = null;
        try {
          FKTablesXIndexes =
              new DataRelation("FKTablesXIndexes",
              _ds.Tables[DBObjectType.TABLES.ToString()].PrimaryKey,
              indexKey);

          _ds.Relations.Add(FKTablesXIndexes);
        }
        catch (Exception) {
        }

        // Matches the INDEXES primary key positionally: schema, table name, index name.
        DataColumn[] indexColumnKey = new DataColumn[3];
        indexColumnKey[0] =
            _ds.Tables[DBObjectType.INDEX_COLUMNS.ToString()].Columns["TABLE_SCHEMA"];
        indexColumnKey[1] =
            _ds.Tables[DBObjectType.INDEX_COLUMNS.ToString()].Columns[
                "TABLE_NAME"];
        indexColumnKey[2] =
            _ds.Tables[DBObjectType.INDEX_COLUMNS.ToString()].Columns["INDEX_NAME"];

        try {
          DataRelation FKIndexesXIndexColumns =
              new DataRelation("FKIndexesXIndexColumns",
              _ds.Tables[DBObjectType.INDEXES.ToString()].PrimaryKey,
              indexColumnKey);

          _ds.Relations.Add(FKIndexesXIndexColumns);
        }
        catch (Exception) {
        }
      }

      if (_compareProcedures) 
      {
        // Checked because the parameters reader may leave no PARAMETERS table in the DataSet;
        // without it no routine-parameter relation is built.
        if (_ds.Tables[DBObjectType.PARAMETERS.ToString()] != null)
        {
            DataColumn[] parameterKey = new DataColumn[2];
            parameterKey[0] =
                _ds.Tables[DBObjectType.PARAMETERS.ToString()].Columns["SPECIFIC_SCHEMA"];
            parameterKey[1] =
                _ds.Tables[DBObjectType.PARAMETERS.ToString()].Columns["SPECIFIC_NAME"];
            DataRelation FKRoutinesXParameters =
                new DataRelation("FKRoutinesXParameters",
                _ds.Tables[DBObjectType.ROUTINES.ToString()].PrimaryKey,
                parameterKey);

            _ds.Relations.Add(FKRoutinesXParameters);
        }
      }

      #endregion

      #region create collections
      if (Reading != null)
          Reading(this, new VALRETECMessageEventArgs("Creating collections..."));
      // Builds the object lists from the freshly read rows; their marks are whatever the readers
      // stored in COMPARED, since nothing has been compared yet.
      CreateCollection(_mode);
      _initialized = true;
      if (Reading != null)
          Reading(this, new VALRETECMessageEventArgs("Reading finished."));
      #endregion
    }
    #endregion

    #region creating object collections
    /// <summary>
    /// Rebuilds all object lists from the DataSet's current COMPARED marks. A child object that is
    /// New or Modified turns its table Modified unless the table is New. A Deleted child turns a
    /// surviving table Modified. For example, an Equal table with one New column becomes Modified,
    /// while a New table with a Modified column stays New.
    /// </summary>
    protected void CreateCollection(ScriptMode mode)
    {
      _tables = new List<Table>();
      _storedProcedures = new List<StoredProcedure>();
      _functions = new List<Function>();
      _views = new List<View>();
      _triggers = new List<Trigger>();
      _schemes = new List<Schema>();
      // Stored so that the constraint code below and the later script generation both use the mode
      // of this call.
      _mode = mode;

      #region load schemes 

      Schema Scheme;
      // Schemas are loaded whatever the flags are; GetSQLDiffScript uses them only in MSSQL2MSSQL
      // mode.
      foreach (DataRowView drSchema in DSSchemes)
      {
          Scheme = new Schema(drSchema["SCHEMA_NAME"].ToString(), this.ConvertToComparedEnum(drSchema["COMPARED"].ToString()));
          Scheme.SchemaOwner = drSchema["SCHEMA_OWNER"].ToString();
        _schemes.Add(Scheme);
      }

      #endregion

      #region load tables

      if (_compareTables) 
      {
        // DSTables keeps only BASE TABLE rows, so views that the TABLES catalog also lists are
        // built from DSViews instead.
        foreach (DataRowView drTable in DSTables) 
        {
          Table tbl = new Table(drTable["TABLE_NAME"].ToString(),
            this.ConvertToComparedEnum(drTable["COMPARED"].ToString()));
          tbl.Schema = drTable["TABLE_SCHEMA"].ToString();

          DataRow[] rColumns = drTable.Row.GetChildRows("FKTablesXColumns");
          DataRow[] rConstraints =
              drTable.Row.GetChildRows("FKTablesXConstraints");

          // A DoNotCompare table keeps empty column, constraint and index lists but is still added
          // to _tables below.
          if (tbl.Compared != ComparedEnum.DoNotCompare) 
          {
            foreach (DataRow drColumn in rColumns) 
            {
              ComparedEnum compared =
                  this.ConvertToComparedEnum(drColumn["COMPARED"].ToString());
              // A table marked Deleted gets no columns. Every other table keeps columns of every
              // mark, Deleted ones included, unlike constraints and indexes, whose Deleted entries
              // are skipped.
              if (tbl.Compared != ComparedEnum.Deleted) 
              {
                Column col =
                    new Column(drColumn["COLUMN_NAME"].ToString(), compared);

                if (compared == ComparedEnum.New
                    || compared == ComparedEnum.Modified) 
                {
                    tbl.Compared =
                        tbl.Compared == ComparedEnum.New
                            ? tbl.Compared
                            : ComparedEnum.Modified;
                }
                else 
                {
                  if (compared == ComparedEnum.Deleted) 
                  {
                      tbl.Compared =
                          tbl.Compared == ComparedEnum.Deleted
                              ? ComparedEnum.Deleted
                              : ComparedEnum.Modified;
                  }
                }

                if (drColumn["CHARACTER_MAXIMUM_LENGTH"] != System.DBNull.Value) {
                  col.CharacterMaximumLength =
                      drColumn["CHARACTER_MAXIMUM_LENGTH"].ToString();
                }
                if (drColumn["COLLATION_CATALOG"] != System.DBNull.Value) {
                  col.CollationCatalog =
                      drColumn["COLLATION_CATALOG"].ToString();
                }
                if (drColumn["COLLATION_NAME"] != System.DBNull.Value) {
                  col.CollationName = drColumn["COLLATION_NAME"].ToString();
                }
                if (drColumn["COLLATION_SCHEMA"] != System.DBNull.Value) {
                  col.CollationSchema = drColumn["COLLATION_SCHEMA"].ToString();
                }
                if (drColumn["COLUMN_DEFAULT"] != System.DBNull.Value) {
                  col.ColumnDefault = drColumn["COLUMN_DEFAULT"].ToString();
                }
                col.DataType = drColumn["DATA_TYPE"].ToString();
                if (drColumn["DATETIME_PRECISION"] != System.DBNull.Value) {
                  col.DateTimePrecision =
                      drColumn["DATETIME_PRECISION"].ToString();
                }
                if (drColumn["IS_NULLABLE"] != System.DBNull.Value) {
                  col.IsNullable = drColumn["IS_NULLABLE"].ToString();
                }
                if (drColumn["NUMERIC_PRECISION"] != System.DBNull.Value) {
                  col.NumericPrecision =
                      drColumn["NUMERIC_PRECISION"].ToString();
                }
                if (drColumn["NUMERIC_SCALE"] != System.DBNull.Value) {
                  col.NumericScale = drColumn["NUMERIC_SCALE"].ToString();
                }
                if (drColumn["COLUMN_TYPE"] != System.DBNull.Value) {
                  col.ColumnType = drColumn["COLUMN_TYPE"].ToString();
                }
                if (drColumn["EXTRA"] != System.DBNull.Value) {
                  col.Extra = drColumn["EXTRA"].ToString();
                }
                if (drColumn["USER_DATA_TYPE"] != System.DBNull.Value) {
                  col.UserDefinedTypeName =
                      drColumn["USER_DATA_TYPE"].ToString();
                }
                if (drColumn["USER_DATA_TYPE_SCHEMA"] != System.DBNull.Value) {
                  col.UserDefinedTypeNameSchema =
                      drColumn["USER_DATA_TYPE_SCHEMA"].ToString();
                }

                // These flags arrive either as integer text or as boolean text. Integers go
                // through Convert.ToBoolean(int), so "1" gives true and "0" false. Any other text
                // goes through Convert.ToBoolean(string), which takes "True" or "false" in any
                // case and throws on anything else.
                int vInt;
                if (drColumn["IS_ROWGUIDCOL"] != System.DBNull.Value) {
                  if (int.TryParse(
                      drColumn["IS_ROWGUIDCOL"].ToString(), out vInt)) {
                    col.IsRowguidcol = Convert.ToBoolean(vInt);
                  }
                  else {
                    col.IsRowguidcol =
                        Convert.ToBoolean(
                            drColumn["IS_ROWGUIDCOL"].ToString());
                  }
                }
                if (drColumn["IS_COMPUTED"] != System.DBNull.Value) {
                  if (int.TryParse(
                      drColumn["IS_COMPUTED"].ToString(), out vInt)) {
                    col.IsComputed = Convert.ToBoolean(vInt);
                  }
                  else {
                    col.IsComputed =
                        Convert.ToBoolean(drColumn["IS_COMPUTED"].ToString());
                  }
                }
                if (drColumn["IS_IDENTITY"] != System.DBNull.Value) {
                  if (int.TryParse(
                      drColumn["IS_IDENTITY"].ToString(), out vInt)) {
                    col.IsIdentity = Convert.ToBoolean(vInt);
                  }
                  else {
                    col.IsIdentity =
                        Convert.ToBoolean(drColumn["IS_IDENTITY"].ToString());
                  }
                }
                if (drColumn["IS_NOT_FOR_REPLICATION"] != System.DBNull.Value) {
                  if (int.TryParse(
                      drColumn["IS_NOT_FOR_REPLICATION"].ToString(),
                      out vInt)) {
                    col.IsNotForReplication = Convert.ToBoolean(vInt);
                  }
                  else {
                    col.IsNotForReplication =
                        Convert.ToBoolean(
                            drColumn["IS_NOT_FOR_REPLICATION"].ToString());
                  }
                }
                if (drColumn["SEED_VALUE"] != System.DBNull.Value) {
                  col.SeedValue = drColumn["SEED_VALUE"].ToString();
                }
                if (drColumn["INCREMENT_VALUE"] != System.DBNull.Value) {
                  col.IncrementValue = drColumn["INCREMENT_VALUE"].ToString();
                }

                tbl.Columns.Add(col);
              }
            }
          }

          #region constraints

          // The row filter quotes the schema and table names, their apostrophes doubled.
          DataView dvConstraints =
              new DataView(DSConstraints.Table,
                  "TABLE_SCHEMA = '" + tbl.Schema.Replace("'", "''") + "' AND TABLE_NAME = '"
                      + tbl.Name.Replace("'", "''") + "'", "",
                  DataViewRowState.CurrentRows);

          // Constraint marks roll up into the table's mark. Deleted constraints only make the
          // table Modified and are not added; DoNotCompare constraints are skipped; every other
          // constraint is added with its columns.
          if (tbl.Compared != ComparedEnum.DoNotCompare) 
          {
            foreach (DataRowView drConstraint in dvConstraints) 
            {
              // Reads the constraint's columns through the three-column relation built in
              // Initialize, looked up by its name.
              DataRow[] rConstraintColumns =
                  drConstraint.Row.GetChildRows(
                      "FKConstraintsXConstraintColumns");
              ComparedEnum CompareConstraint =
                  this.ConvertToComparedEnum(
                      drConstraint["COMPARED"].ToString());

              Common.Constraint cnst =
                  new Common.Constraint(drConstraint["CONSTRAINT_NAME"].ToString(),
                      this.ConvertToComparedEnum(
                          drConstraint["COMPARED"].ToString()));

              if (CompareConstraint == ComparedEnum.New
                  || CompareConstraint == ComparedEnum.Modified) 
              {
                if (tbl.Compared != ComparedEnum.Deleted) 
                {
                    tbl.Compared =
                        tbl.Compared == ComparedEnum.New
                            ? tbl.Compared
                            : ComparedEnum.Modified;
                }

                cnst.Compared = cnst.Compared == ComparedEnum.New
                    ? cnst.Compared
                    : ComparedEnum.Modified;
              }
              else 
              {
                if (CompareConstraint == ComparedEnum.Deleted) 
                {
                    tbl.Compared =
                        tbl.Compared == ComparedEnum.Deleted
                            ? ComparedEnum.Deleted
                            : ComparedEnum.Modified;
                    continue;
                }
                else {
                  if (CompareConstraint == ComparedEnum.DoNotCompare) {
                    continue;
                  }
                }
              }
              // The type is set before the column loop because the foreign-key branch below tests
              // cnst.Type for every column row.
              cnst.SetType(drConstraint["CONSTRAINT_TYPE"].ToString());

              #region contraint columns

              // A Deleted constraint column makes both the table and the constraint Modified,
              // unless they are already Deleted, and is left out of cnst.Columns; New or Modified
              // columns raise the same marks and are kept.
              foreach (DataRow drConstraintColumn in rConstraintColumns) 
              {
                ComparedEnum compared =
                    this.ConvertToComparedEnum(
                        drConstraintColumn["COMPARED"].ToString());
                ConstraintColumn cnstColumn =
                    new ConstraintColumn(
                        drConstraintColumn["COLUMN_NAME"].ToString(), compared);

                if (compared == ComparedEnum.New
                    || compared == ComparedEnum.Modified) 
                {
                  if (tbl.Compared != ComparedEnum.Deleted) 
                  {
                      tbl.Compared =
                          tbl.Compared == ComparedEnum.New
                              ? tbl.Compared
                              : ComparedEnum.Modified;
                  }
                  if (cnst.Compared != ComparedEnum.Deleted) 
                  {
                      cnst.Compared =
                          cnst.Compared == ComparedEnum.New
                              ? cnst.Compared
                              : ComparedEnum.Modified;
                  }
                }
                else {
                  if (compared == ComparedEnum.Deleted) 
                  {
                    if (tbl.Compared != ComparedEnum.Deleted) 
                    {
                      tbl.Compared = ComparedEnum.Modified;
                    }
                    if (cnst.Compared == ComparedEnum.Deleted) 
                    {
                      continue;
                    }
                    else 
                    {
                      cnst.Compared = ComparedEnum.Modified;
                      continue;
                    }
                  }
                }

                if (drConstraintColumn["CHECK_CLAUSE"] != System.DBNull.Value) {
                  cnstColumn.CheckClause =
                      drConstraintColumn["CHECK_CLAUSE"].ToString();
                }
                // Nullable values are copied only when present, so the ConstraintColumn properties
                // keep their own defaults for DBNull.
                if (drConstraintColumn["ORDINAL_POSITION"]
                    != System.DBNull.Value) {
                  cnstColumn.OrdinalPosition =
                      Convert.ToInt32(
                          drConstraintColumn["ORDINAL_POSITION"]);
                }
                if (drConstraintColumn["COLUMN_TYPE"] != System.DBNull.Value) {
                  cnstColumn.ColumnType =
                      drConstraintColumn["COLUMN_TYPE"].ToString();
                }

                // Each foreign-key column row also names the referenced column, so for every kept
                // row one entry goes to ReferencedColumns and one to Columns, keeping the two
                // lists parallel.
                if (cnst.Type == ConstraintType.FOREIGN_KEY) 
                {
                  // Modes that script for SQL Server write the referenced table as bracketed
                  // schema and name, so PK_SCHEMA dbo with PK_TABLE Orders gives [dbo].[Orders];
                  // other modes use the bare table name Orders.
                  if (_mode == ScriptMode.MSSQL2MSSQL
                      || _mode == ScriptMode.ORACLE2MSSQL) 
                  {
                    cnst.ReferencedTableName =
                        "[" + drConstraintColumn["PK_SCHEMA"].ToString()
                            + "]."
                            + "[" + drConstraintColumn["PK_TABLE"].ToString()
                            + "]";
                  }
                  else {
                    cnst.ReferencedTableName =
                        drConstraintColumn["PK_TABLE"].ToString();
                  }

                  ConstraintColumn cnstReferencedColumm =
                      new ConstraintColumn(
                          drConstraintColumn["PK_COLUMN"].ToString(),
                          this.ConvertToComparedEnum(
                              drConstraintColumn["COMPARED"].ToString()));

                  cnst.ReferencedColumns.Add(cnstReferencedColumm);
                }

                cnst.Columns.Add(cnstColumn);
              }

              #endregion

              tbl.Constraints.Add(cnst);
            }
          }

          #endregion

          #region load index

          // Indexes are found by filtering INDEXES on the table's schema and name; the filter text
          // doubles apostrophes as the constraint view above does.
          if (_compareIndexes) 
          {
            DataView dvIndexes =
                new DataView(DSIndexes.Table,
                    "TABLE_SCHEMA = '" + tbl.Schema.Replace("'", "''") + "' AND TABLE_NAME = '"
                        + tbl.Name.Replace("'", "''") + "'", "", DataViewRowState.CurrentRows);

            if (tbl.Compared != ComparedEnum.DoNotCompare) 
            {
              foreach (DataRowView drIndex in dvIndexes) 
              {
                DataRow[] rIndexColumns =
                    drIndex.Row.GetChildRows("FKIndexesXIndexColumns");
                ComparedEnum CompareIndex =
                    this.ConvertToComparedEnum(
                        drIndex["COMPARED"].ToString());

                Index it =
                    new Index(drIndex["INDEX_NAME"].ToString(),
                this.ConvertToComparedEnum(drIndex["COMPARED"].ToString()));

                it.IndexType = drIndex["INDEX_TYPE"].ToString();
                // Accepts "1" or "true" in any case; every other value, "0", "False" and an empty
                // string included, gives false.
                it.IsPrimaryKey =
                    (drIndex["IS_PRIMARY_KEY"].ToString() == "1"
                            || drIndex["IS_PRIMARY_KEY"].ToString().ToLower()
                                == "true")
                        ? true
                        : false;
                // Same roll-up as for constraints: Deleted indexes make the table Modified and are
                // skipped, and DoNotCompare indexes are skipped without touching the table.
                if (CompareIndex == ComparedEnum.New
                    || CompareIndex == ComparedEnum.Modified) 
                {
                  if (tbl.Compared != ComparedEnum.Deleted)
                    {
                        tbl.Compared = tbl.Compared == ComparedEnum.New
                            ? tbl.Compared
                            : ComparedEnum.Modified;
                  }

                  it.Compared = it.Compared == ComparedEnum.New
                      ? it.Compared
                      : ComparedEnum.Modified;
                }
                else if (CompareIndex == ComparedEnum.Deleted)
                {
                    tbl.Compared = tbl.Compared == ComparedEnum.Deleted
                                       ? ComparedEnum.Deleted
                                       : ComparedEnum.Modified;
                    continue;
                }
                else if (CompareIndex == ComparedEnum.DoNotCompare)
                {
                    continue;
                }

                // Each index records its owning table, since Index objects are also scripted on
                // their own in GetSQLDiffScript(DatabaseSchema).
                it.TableName = tbl.Name;
                it.TableSchema = tbl.Schema;

                // A Deleted key column marks the table and the index Modified, unless already
                // Deleted, and is left out of IndexKeys.
                foreach (DataRow drIndexColumn in rIndexColumns) 
                {
                  ComparedEnum compared =
                      this.ConvertToComparedEnum(
                          drIndexColumn["COMPARED"].ToString());
                  IndexKey ndxColumn =
                      new IndexKey(
                          drIndexColumn["COLUMN_NAME"].ToString(), compared);

                  if (compared == ComparedEnum.New
                      || compared == ComparedEnum.Modified) 
                  {
                    if (tbl.Compared != ComparedEnum.Deleted)
                    {
                        tbl.Compared =
                            tbl.Compared == ComparedEnum.New
                                ? tbl.Compared
                                : ComparedEnum.Modified;
                    }
                    if (it.Compared != ComparedEnum.Deleted)
                    {
                        it.Compared = it.Compared == ComparedEnum.New
                                          ? it.Compared
                                          : ComparedEnum.Modified;
                    }
                  }
                  else if (compared == ComparedEnum.Deleted)
                  {
                      if (tbl.Compared != ComparedEnum.Deleted)
                          tbl.Compared = ComparedEnum.Modified;
                      if (it.Compared == ComparedEnum.Deleted)
                          continue;

                    it.Compared = ComparedEnum.Modified;
                    continue;
                  }

                  it.IndexKeys.Add(ndxColumn);
                }
                tbl.Indexes.Add(it);
              }
            }
          }

          #endregion

          // Every base-table row ends up in _tables, whatever its mark; the script builders choose
          // by mark later.
          _tables.Add(tbl);
        }
      }

      #endregion

      #region create view

      if (_compareViews) 
      {
        // DSViews returns the VIEWS table's DefaultView rather than a new DataView, so any
        // RowFilter set on that shared view also limits this loop.
        foreach (DataRowView drView in DSViews) 
        {
            View vw = new View(drView["TABLE_NAME"].ToString(),
              this.ConvertToComparedEnum(drView["COMPARED"].ToString()));
            vw.Schema = drView["TABLE_SCHEMA"].ToString();
            vw.Definition = drView["VIEW_DEFINITION"].ToString();
            vw.IsUpdatable = drView["IS_UPDATABLE"].ToString();
            vw.CheckOption = drView["CHECK_OPTION"].ToString();
            _views.Add(vw);
        }
      }

      #endregion

      #region create stored procedures & functions

      // Procedures and functions are both built under the procedures flag, since both come from
      // the one ROUTINES table; _compareFunctions plays no part in this method.
      if (_compareProcedures)
      {
          foreach (DataRowView drStoredProcedure in DSStoredProcedures)
          {
              StoredProcedure sp = new StoredProcedure(
                  drStoredProcedure["ROUTINE_NAME"].ToString(),
                  this.ConvertToComparedEnum(
                      drStoredProcedure["COMPARED"].ToString()));

              sp.Schema = drStoredProcedure["ROUTINE_SCHEMA"].ToString();
              sp.Definition = drStoredProcedure["ROUTINE_DEFINITION"].ToString();
              if (drStoredProcedure["PARAM_LIST"] != System.DBNull.Value)
              {
                  sp.ParamList = drStoredProcedure["PARAM_LIST"].ToString();
              }

              // Parameters are reached through FKRoutinesXParameters, which Initialize builds only
              // when a PARAMETERS table exists.
              DataRow[] rParameters =
                  drStoredProcedure.Row.GetChildRows("FKRoutinesXParameters");
              foreach (DataRow drParameter in rParameters)
              {
                  Parameter parm =
                      new Parameter(drParameter["PARAMETER_NAME"].ToString(),
                          this.ConvertToComparedEnum(
                              drParameter["COMPARED"].ToString()));

                  // For procedure parameters, DBNull fields are skipped, so the Parameter
                  // properties keep their defaults.
                  if (drParameter["AS_LOCATOR"] != System.DBNull.Value)
                  {
                      parm.AsLocator = drParameter["AS_LOCATOR"].ToString();
                  }
                  if (drParameter["CHARACTER_MAXIMUM_LENGTH"] != System.DBNull.Value)
                  {
                      parm.CharacterMaximumLength = drParameter["CHARACTER_MAXIMUM_LENGTH"].ToString();
                  }
                  if (drParameter["DATA_TYPE"] != System.DBNull.Value)
                  {
                      parm.DataType = drParameter["DATA_TYPE"].ToString();
                  }
                  if (drParameter["DATETIME_PRECISION"] != System.DBNull.Value)
                  {
                      parm.DateTimePrecision = drParameter["DATETIME_PRECISION"].ToString();
                  }
                  if (drParameter["IS_RESULT"] != System.DBNull.Value)
                  {
                      parm.IsResult = drParameter["IS_RESULT"].ToString();
                  }
                  if (drParameter["NUMERIC_PRECISION"] != System.DBNull.Value)
                  {
                      parm.NumericPrecision = drParameter["NUMERIC_PRECISION"].ToString();
                  }
                  if (drParameter["NUMERIC_SCALE"] != System.DBNull.Value)
                  {
                      parm.NumericScale = drParameter["NUMERIC_SCALE"].ToString();
                  }
                  if (drParameter["PARAMETER_MODE"] != System.DBNull.Value)
                  {
                      parm.ParameterMode = drParameter["PARAMETER_MODE"].ToString();
                  }
                  if (drParameter["USER_DEFINED_TYPE_NAME"] != System.DBNull.Value)
                  {
                      parm.UserDefinedTypeName = drParameter["USER_DEFINED_TYPE_NAME"].ToString();
                  }

                  sp.Parameters.Add(parm);
              }

              this._storedProcedures.Add(sp);
          }

          foreach (DataRowView drFunction in DSFunctions)
          {
              Function fn = new Function(
                  drFunction["ROUTINE_NAME"].ToString(),
                  this.ConvertToComparedEnum(drFunction["COMPARED"].ToString()));

              fn.Schema = drFunction["ROUTINE_SCHEMA"].ToString();
              fn.Definition = drFunction["ROUTINE_DEFINITION"].ToString();
              if (drFunction["PARAM_LIST"] != System.DBNull.Value)
              {
                  fn.ParamList = drFunction["PARAM_LIST"].ToString();
              }
              if (drFunction["DATA_TYPE"] != System.DBNull.Value)
              {
                  fn.DataType = drFunction["DATA_TYPE"].ToString();
              }

              DataRow[] rParameters =
                  drFunction.Row.GetChildRows("FKRoutinesXParameters");
              foreach (DataRow drParameter in rParameters)
              {
                  Parameter parm =
                      new Parameter(drParameter["PARAMETER_NAME"].ToString(),
                          this.ConvertToComparedEnum(
                              drParameter["COMPARED"].ToString()));

                  // Function parameters copy every field unchecked; DBNull.ToString() returns an
                  // empty string, so a missing value arrives here as "" rather than the property
                  // default.
                  parm.AsLocator = drParameter["AS_LOCATOR"].ToString();
                  parm.CharacterMaximumLength = drParameter["CHARACTER_MAXIMUM_LENGTH"].ToString();
                  parm.DataType = drParameter["DATA_TYPE"].ToString();
                  parm.DateTimePrecision = drParameter["DATETIME_PRECISION"].ToString();
                  parm.IsResult = drParameter["IS_RESULT"].ToString();
                  parm.NumericPrecision = drParameter["NUMERIC_PRECISION"].ToString();
                  parm.NumericScale = drParameter["NUMERIC_SCALE"].ToString();
                  parm.ParameterMode = drParameter["PARAMETER_MODE"].ToString();
                  parm.UserDefinedTypeName = drParameter["USER_DEFINED_TYPE_NAME"].ToString();

                  fn.Parameters.Add(parm);
              }

              this._functions.Add(fn);
          }
        }
      #endregion

      #region create triggers

      if (_compareTriggers)
      {
        foreach (DataRowView drView in DSTriggers)
        {
            Trigger tgg = new Trigger(drView["TRIGGER_NAME"].ToString(),
              this.ConvertToComparedEnum(drView["COMPARED"].ToString()));
            // Schema, table and description are copied only when present; a trigger row may lack
            // them.
            if (drView["SCHEMA_NAME"] != System.DBNull.Value)
            {
                tgg.Schema = drView["SCHEMA_NAME"].ToString();
            }
            if (drView["TABLE_NAME"] != System.DBNull.Value)
            {
                tgg.TableName = drView["TABLE_NAME"].ToString();
            }
            if (drView["DESCRIPTION"] != System.DBNull.Value)
            {
                tgg.Description = drView["DESCRIPTION"].ToString();
            }
            tgg.Body = drView["TRIGGER_BODY"].ToString();
            _triggers.Add(tgg);
        }
      }

      #endregion
    }

    private IndexCollection GetIndexesCollection(string tableName, string tableSchema)
    {
      return null;
    }
    /// <summary>
    /// Parses case-insensitively, so it takes either a member name or the integer digits that
    /// CompareTo stores, as in ToString("D") output. Empty or unknown names make Enum.Parse throw.
    /// </summary>
    protected ComparedEnum ConvertToComparedEnum(string sValue)
    {
        return (ComparedEnum)Enum.Parse(typeof(ComparedEnum), sValue, true);
    }

    #endregion

    #region public methods and properties

    /// <summary>
    /// Writes the current script text, RTF markup included, to the file, creating or overwriting
    /// it; while _sql is still null the file is left empty.
    /// </summary>
    public void Save(string path)
    {
      StreamWriter sw = File.CreateText(path);            
      if(sw != null)
      {
        sw.Write(_sql);
        sw.Close();
      }
    }

    /// <summary>
    /// Exposed so the other instance can look up rows here with Rows.Find and add Deleted copies
    /// through UpdateDeletedRows during CompareTo.
    /// </summary>
    public DataSet DataSet
    {
      get { return _ds; }
    }

    /// <summary>
    /// Setting it also sets the column and constraint flags, so one switch turns on tables with
    /// their columns and constraints.
    /// </summary>
    public bool CompareTables
    {
      get{ return _compareTables; }
      set 
      { 
        _compareTables = value;
        _compareColumns = value;
        _compareConstraints = value;
      }
    }

    /// <summary>
    /// A new view on each call, limited to TABLE_TYPE 'BASE TABLE'; views the TABLES catalog also
    /// lists are skipped.
    /// </summary>
    public DataView DSTables
    {
      get
      {
        return new DataView(_ds.Tables[DBObjectType.TABLES.ToString()])
        {
            RowFilter = "TABLE_TYPE = 'BASE TABLE'",
          AllowEdit = true
        };
      }
    }

    public DataView DSSchemes
    {
      get
      {
        return new DataView(_ds.Tables[DBObjectType.SCHEMES.ToString()])
        {
          AllowEdit = true
        };
      }
    }

    public List<Table> Tables
    {
      get { return _tables; }
    }

    public List<View> Views
    {
      get { return _views; }
    }

    public List<StoredProcedure> StoredProcedures
    {
      get { return _storedProcedures; }
    }

    public List<Function> Functions
    {
      get { return _functions; }
    }

    public List<Trigger> Triggers
    {
      get { return this._triggers; }
    }

    public List<Schema> Schemes
    {
      get { return this._schemes; }
    }

    public DataView DSViews
    {
      get
      {
          return _ds.Tables[DBObjectType.VIEWS.ToString()].DefaultView;
      }
    }

    public DataView DSColumns
    {
      get
      {
        return new DataView(_ds.Tables[DBObjectType.COLUMNS.ToString()])
        {
          AllowEdit = true
        };
      }
    }

    public DataView DSConstraints
    {
      get
      {
        return new DataView(_ds.Tables[DBObjectType.CONSTRAINTS.ToString()])
        {
          AllowEdit = true
        };
      }
    }

    public DataView DSParameters
    {
      get
      {
        return new DataView(
          _ds.Tables[DBObjectType.PARAMETERS.ToString()])
        {
          AllowEdit = true
        };
      }
    }

    /// <summary>
    /// Rows typed PACKAGE are handled as stored procedures along with PROCEDURE rows.
    /// </summary>
    public DataView DSStoredProcedures
    {
      get
      {
        return new DataView(
          _ds.Tables[DBObjectType.ROUTINES.ToString()])
              {RowFilter = "ROUTINE_TYPE = 'PROCEDURE' OR ROUTINE_TYPE = 'PACKAGE'", AllowEdit = true};
      }
    }

    public DataView DSFunctions
    {
      get
      {
          return new DataView(_ds.Tables[DBObjectType.ROUTINES.ToString()])
              { RowFilter = "ROUTINE_TYPE = 'FUNCTION'", AllowEdit = true };
      }
    }

    public DataView DSIndexes
    {
      get
      {
        return new DataView(_ds.Tables[DBObjectType.INDEXES.ToString()])
        {
          AllowEdit = true
        };
      }
    }

    public DataView DSTriggers
    {
      get
      {
        return new DataView(_ds.Tables[DBObjectType.TRIGGERS.ToString()])
        {
          AllowEdit = true
        };
      }
    }

    public bool CompareViews
    {
      get{ return _compareViews; }
      set { _compareViews = value; }
    }

    public bool CompareTriggers
    {
      get{ return _compareTriggers; }
      set { _compareTriggers = value; }
    }

    /// <summary>
    /// Both this setter and CompareFunctions write _compareParameters, so the last of the two
    /// called decides whether PARAMETERS is matched in CompareTo.
    /// </summary>
    public bool CompareProcedures
    {
      get { return _compareProcedures; }
      set 
      { 
        _compareProcedures = value;
        _compareParameters = value;
      }
    }

    public bool CompareFunctions
    {
      get { return _compareFunctions; }
      set 
      { 
        _compareFunctions = value;
        _compareParameters = value;
      }
    }

    public bool CompareIndexes
    {
      get { return _compareIndexes; }
      set{  _compareIndexes = value;  }
    }

    /// <summary>
    /// Unlike SQLDiff, generates a script when none exists, using only this side's own collections;
    /// that output has no header, footer or transaction wrapper.
    /// </summary>
    public string SQL
    {
      get
      {
        if (_sql == null)
        {
          GetSQLDiffScript();
        }

        if(_sql != null)
        {
          return _sql.ToString();
        }
        return string.Empty;
      }
    }

    /// <summary>
    /// Returns the script only if one has already been generated, otherwise an empty string; it
    /// never triggers generation.
    /// </summary>
    public string SQLDiff
    {
      get
      {
        if(_sql != null)
        {
          return _sql.ToString();
        }
        return string.Empty;
      }
    }

    public bool Initialized
    {
      get{ return _initialized; }
    }

    /// <summary>
    /// Used as the comparison entry point, not as a sort order. It returns -1 when either side is
    /// uninitialized or obj is not a DatabaseSchema, otherwise 0 after changing both instances.
    /// Marks, object lists, scripts, sync commands and modes of both are rewritten.
    /// </summary>
    public int CompareTo(object obj)
    {
      if(!_initialized) return -1;

      DatabaseSchema dbCompareTo = obj as DatabaseSchema;
      if(dbCompareTo == null) return -1;
      if(!dbCompareTo.Initialized) return -1;

      // Objects switched off through their Compare flag take no part, as Locked rows do.
      LockExcludedObjects();
      dbCompareTo.LockExcludedObjects();

      // The scripts and SyncCmd of both sides start over.
      _sql = null;
      _sql = new StringBuilder();
      _syncCmd = null;
      dbCompareTo._sql = new StringBuilder();
      dbCompareTo._syncCmd = null;
      // Each side records the other's connection so its script header can name both databases.
      _dbCompareToConnectionInfo = dbCompareTo.ConnectionInfo;
      dbCompareTo._dbCompareToConnectionInfo = ConnectionInfo;
      // Computed for both directions: this side scripts with _mode, and the other side's
      // collections are rebuilt with _invertMode below.
      _mode = GetComparedMode(this.ServerType, dbCompareTo.ServerType);
      _invertMode = GetComparedMode(dbCompareTo.ServerType, this.ServerType);

      // Cross-database pairs match rows while ignoring the schema part of their keys, because
      // default schema names differ between servers, and a MySQL schema is its database.
      bool crossDB = CheckIsCrossDatabase(_mode);

      //ZKONTROLUJEM, CI V CIELOVEJ DBKE EXISTUJU TABULKY, PRIPADNE, CI MAJU STEJNE STRUKTURU
      for (int i = 0; i < _ds.Tables.Count; i++) 
      {
        // First pass: every selected DataTable of this side is matched row by row against the
        // table of the same name in the other DataSet.
        string tblName = _ds.Tables[i].TableName;

        if (this.Comparing != null)
                this.Comparing(this, new VALRETECMessageEventArgs("Comparing " + tblName.ToLower() + "..."));

        // Only tables matching an enabled flag are compared; SCHEMES is compared only in
        // MSSQL2MSSQL mode, the one mode in which schema scripts are produced.
        if ((_compareTables && tblName == DBObjectType.TABLES.ToString())
            || (_compareConstraints && tblName == DBObjectType.CONSTRAINTS.ToString())
            || (_compareConstraints && tblName == DBObjectType.CONSTRAINT_COLUMNS.ToString())
            || (_compareViews && tblName == DBObjectType.VIEWS.ToString())
            || (_compareColumns && tblName == DBObjectType.COLUMNS.ToString())
            || (_compareParameters && tblName == DBObjectType.PARAMETERS.ToString())
            || (_compareProcedures && tblName == DBObjectType.ROUTINES.ToString())
            || (_compareFunctions && tblName == DBObjectType.FUNCTIONS.ToString())
            || (_compareTriggers && tblName == DBObjectType.TRIGGERS.ToString())
            || (_compareIndexes && tblName == DBObjectType.INDEXES.ToString())
            || (_compareIndexes && tblName == DBObjectType.INDEX_COLUMNS.ToString())
            || (_mode == ScriptMode.MSSQL2MSSQL && tblName == DBObjectType.SCHEMES.ToString()))
        {
          // najdem primary key
          int iPKLength = _ds.Tables[i].PrimaryKey.Length;

          // Every compared table needs a primary key, because the matching below is done with
          // Rows.Find on the other side's table.
          DataColumn[] dc = _ds.Tables[i].PrimaryKey;

          // One key array is reused for every row; all its slots are rewritten before each Find.
          object[] oFindColumnsArray = new object[iPKLength];
          // prebehnem vsetky riadky
          for (int j = 0; j < _ds.Tables[i].Rows.Count; j++) {
            DataRow drtSource = _ds.Tables[i].Rows[j];

            for (int k = 0; k < iPKLength; k++) {
              // In a cross-database compare, every key column named *_SCHEMA takes the first target
              // row's value. For example, the key (dbo, Orders) becomes (public, Orders) when the
              // target's first row has schema public.
              if (crossDB && dc[k].ColumnName.IndexOf("_SCHEMA") > -1) {
                if (dbCompareTo.DataSet.Tables[tblName] != null &&
                    dbCompareTo.DataSet.Tables[tblName].Rows.Count > 0
                    ) 
                {
                  oFindColumnsArray[k] =
                      dbCompareTo.DataSet.Tables[tblName].Rows[0][dc[k].ColumnName];
                }
                else 
                {
                  oFindColumnsArray[k] = drtSource[dc[k].ColumnName];
                }
              }
              else 
              {
                oFindColumnsArray[k] = drtSource[dc[k].ColumnName];
              }
            }

            // A source row is marked New when the other side has no matching row or no such table.
            // A copy marked Deleted then goes into the other DataSet. For example, a table only
            // here becomes New here and Deleted there.
            if (dbCompareTo.DataSet.Tables[tblName] != null) {
              DataRow drTarget =
                  dbCompareTo.DataSet.Tables[tblName].Rows.Find(oFindColumnsArray);

              if (drTarget != null)
              {
                // A DoNotCompare mark on either side spreads to both rows, so an object locked on
                // one side is excluded on both.
                if (drtSource["COMPARED"].ToString() == ((int)ComparedEnum.DoNotCompare).ToString("D")
                    || drTarget["COMPARED"].ToString()
                    == ((int)ComparedEnum.DoNotCompare).ToString("D"))
                {
                  drtSource["COMPARED"] = drTarget["COMPARED"] =
                      ((int)ComparedEnum.DoNotCompare).ToString("D");
                }
                else 
                {
                  // Column rows go through CompareTableColumns so the collation, column-order and
                  // identity settings are honored; every other table uses plain CompareRows.
                  if (tblName == DBObjectType.COLUMNS.ToString())
                    CompareTableColumns(ref drtSource, ref drTarget);
                  else
                    CompareRows(ref drtSource, ref drTarget);
                }
              }

              else if (drtSource["COMPARED"].ToString()
                  == ((int)ComparedEnum.DoNotCompare).ToString("D"))
              {
                drtSource["COMPARED"] = ((int)ComparedEnum.DoNotCompare).ToString("D");
              }
              else
              {
                drtSource["COMPARED"] = ((int)ComparedEnum.New).ToString("D");
                dbCompareTo.UpdateDeletedRows(drtSource);
              }
            }
            else if (drtSource["COMPARED"].ToString()
                  == ((int)ComparedEnum.DoNotCompare).ToString("D"))
            {
              drtSource["COMPARED"] = ((int)ComparedEnum.DoNotCompare).ToString("D");
            }
            else
            {
              drtSource["COMPARED"] = ((int)ComparedEnum.New).ToString("D");
              dbCompareTo.UpdateDeletedRows(drtSource);
            }
          }
        }
      }

      if (this.Comparing != null)
            this.Comparing(this, new VALRETECMessageEventArgs("Updating definitions..."));
      // Second pass over the other DataSet: rows still marked NotCompared found no partner in the
      // first pass and are marked New there. Rows copied in as Deleted during the first pass carry
      // another mark and are not touched.
      for (int i = 0; i < dbCompareTo.DataSet.Tables.Count; i++) 
      {
        string tblName = dbCompareTo.DataSet.Tables[i].TableName;

        if ((_compareTables && tblName == DBObjectType.TABLES.ToString())
            || (_compareConstraints && tblName == DBObjectType.CONSTRAINTS.ToString())
            || (_compareConstraints && tblName == DBObjectType.CONSTRAINT_COLUMNS.ToString())
            || (_compareViews && tblName == DBObjectType.VIEWS.ToString())
            || (_compareColumns && tblName == DBObjectType.COLUMNS.ToString())
            || (_compareParameters && tblName == DBObjectType.PARAMETERS.ToString())
            || (_compareProcedures && tblName == DBObjectType.ROUTINES.ToString())
            || (_compareFunctions && tblName == DBObjectType.FUNCTIONS.ToString())
            || (_compareTriggers && tblName == DBObjectType.TRIGGERS.ToString())
            || (_compareIndexes && tblName == DBObjectType.INDEXES.ToString())
            || (_compareIndexes && tblName == DBObjectType.INDEX_COLUMNS.ToString())
            || (_mode == ScriptMode.MSSQL2MSSQL && tblName == DBObjectType.SCHEMES.ToString()))
        {
          for (int j = 0; j < dbCompareTo.DataSet.Tables[i].Rows.Count; j++) 
          {
            try
            {
              // Parsed without ignoreCase; any row whose mark does not parse is skipped silently
              // by the catch below.
              if ((ComparedEnum) Enum.Parse(typeof (ComparedEnum),
              dbCompareTo.DataSet.Tables[i].Rows[j]["COMPARED"].
                  ToString()) == ComparedEnum.NotCompared) 
              {
                  dbCompareTo.DataSet.Tables[i].Rows[j]["COMPARED"] =
                      ((int) ComparedEnum.New).ToString("D");
                  // Only column and constraint rows get a Deleted copy in this instance here; rows
                  // of other tables stay marked only on the other side.
                  if (
                      dbCompareTo.DataSet.Tables[i].TableName ==
                      DBObjectType.COLUMNS.ToString()
                      || dbCompareTo.DataSet.Tables[i].TableName ==
                      DBObjectType.CONSTRAINTS.ToString()
                      || dbCompareTo.DataSet.Tables[i].TableName ==
                      DBObjectType.CONSTRAINT_COLUMNS.ToString())
                      UpdateDeletedRows(dbCompareTo.DataSet.Tables[i].Rows[j]);
              }
            }
            catch
            {
            }
          }
        }
      }

      // The marks are now final, so both object lists are rebuilt, each side in its own direction,
      // before any script is requested.
      CreateCollection(this._mode);
      dbCompareTo.CreateCollection(this._invertMode);

     if (this.Comparing != null)
            this.Comparing(this, new VALRETECMessageEventArgs("Generating scripts..."));
      // Each side first scripts from the other's collections, then from its own. The header and
      // footer are added afterwards so they wrap everything generated.
      GetSQLDiffScript(dbCompareTo);
      dbCompareTo.GetSQLDiffScript(this);

      AddSQLDiffScriptHeaderAndFooter();
      dbCompareTo.AddSQLDiffScriptHeaderAndFooter();

      if (this.Compared != null)
            this.Compared(this, new VALRETECMessageEventArgs("Comparing finished"));

      // Reaching this point always gives 0, whatever differences were found.
      return 0;
    }

    /// <summary>
    /// Marks the catalog rows of the tables, views, procedures and functions whose Compare flag is
    /// off as Locked.
    /// </summary>
    protected void LockExcludedObjects()
    {
      // Uses the object lists built by the last CreateCollection; an object whose Compare flag is
      // off has its catalog row marked DoNotCompare, which the matching passes then spread to both
      // sides.
      foreach (Table t in _tables)
        if (!t.Compare) LockRow(DBObjectType.TABLES, t.Schema, t.Name);
      foreach (View v in _views)
        if (!v.Compare) LockRow(DBObjectType.VIEWS, v.Schema, v.Name);
      foreach (StoredProcedure sp in _storedProcedures)
        if (!sp.Compare) LockRow(DBObjectType.ROUTINES, sp.Schema, sp.Name);
      foreach (Function fn in _functions)
        if (!fn.Compare) LockRow(DBObjectType.ROUTINES, fn.Schema, fn.Name);
    }

    /// <summary>
    /// The lookup passes schema then name, so the table's primary key must be exactly those two
    /// columns in that order, or Rows.Find throws. A missing table or row changes nothing.
    /// </summary>
    private void LockRow(DBObjectType type, string schema, string name)
    {
      DataTable dt = _ds.Tables[type.ToString()];
      DataRow row = dt == null ? null : dt.Rows.Find(new object[] { schema, name });
      if (row != null)
        row["COMPARED"] = ((int)ComparedEnum.DoNotCompare).ToString("D");
    }

    protected void fCompareTables(DatabaseSchema db1, DatabaseSchema db2) 
    {
      foreach (Table tb in db1.Tables) 
      {
      }
    }

    /// <summary>
    /// Adds the transaction lines and the header. Each piece is inserted at position 0, so the last
    /// insert ends up first. In MSSQL2MSSQL with both settings on, the result reads header, SET
    /// XACT_ABORT ON, BEGIN TRANSACTION, script, COMMIT. Needs _sql and the compare-to connection
    /// set, as CompareTo does first.
    /// </summary>
    protected void AddSQLDiffScriptHeaderAndFooter()
    {
      // MySQL targets get no transaction lines at all; only the header may be added for them.
      if(_mode != ScriptMode.MSSQL2MYSQL
        && _mode != ScriptMode.ORACLE2MYSQL
        && _mode != ScriptMode.MYSQL2MYSQL)
      {
        if(CommonSettings.Default.SchemaTransaction)
        {
          // Oracle targets use START TRANSACTION; and COMMIT; with semicolons; every other mode,
          // UNDEFINED included, uses BEGIN TRANSACTION and COMMIT.
          if(_mode == ScriptMode.MSSQL2ORACLE
            || _mode == ScriptMode.ORACLE2ORACLE
            || _mode == ScriptMode.MYSQL2ORACLE)
          {
            _sql.Insert(0, "\\cf3 START TRANSACTION; \\cf0 \\par\\par");
          }
          else
          {
            _sql.Insert(0, "\\cf3 BEGIN TRANSACTION \\cf0 \\par\\par");
          }

          // Inserted after BEGIN TRANSACTION but at position 0, so it lands before it in the
          // script and is in force when the transaction starts.
          if(_mode == ScriptMode.MSSQL2MSSQL
            || _mode == ScriptMode.ORACLE2MSSQL
            || _mode == ScriptMode.MYSQL2MSSQL)
          {
            _sql.Insert(0, "\\cf3 SET XACT_ABORT ON \\cf0 \\par\\par");
          }

          if(_mode == ScriptMode.MSSQL2ORACLE
            || _mode == ScriptMode.ORACLE2ORACLE
            || _mode == ScriptMode.MYSQL2ORACLE)
          {
            _sql.Append(" \\par \\cf3 COMMIT; \\cf0 \\par");
          }
          else
          {
            _sql.Append(" \\par \\cf3 COMMIT \\cf0 \\par");
          }
        }
      }

      if(CommonSettings.Default.SchemaIncludeHeader) 
      {
        string strHeader = @"\cf2 /*\par This script is generated by DBTYP.NET Studio 2010 at ";

        // DateTime.Now.ToString() follows the current culture, so the timestamp format depends on
        // the machine running the comparison.
        strHeader += DateTime.Now.ToString() + ".";

        // Both server names have their backslashes doubled, so that a name such as host\inst
        // survives as RTF text.
        strHeader += string.Format(@"\par This SQL Script is result of comparison \par {0}: {1}.{2} and {3}: {4}.{5} \par */ \cf0 \par ",            
                         _dbConnectionInfo.serverType,
                         _dbConnectionInfo.Server.Replace("\\", "\\\\"),
                         _dbConnectionInfo.Database, 
                         _dbCompareToConnectionInfo.serverType,
                         _dbCompareToConnectionInfo.Server.Replace("\\", "\\\\"), 
                         _dbCompareToConnectionInfo.Database);
        _sql.Insert(0, strHeader);
      }
    }
    protected void fCompareViews(DatabaseSchema db1, DatabaseSchema db2) 
    {
    }

    protected void fCompareStoredProcedures(DatabaseSchema db1, DatabaseSchema db2)
    {
    }

    protected void fCompareFunctions(DatabaseSchema db1, DatabaseSchema db2)
    {
    }

    /// <summary>
    /// Maps the ordered pair of servers to a mode: for example, (Oracle, SQLServer) gives
    /// ORACLE2MSSQL and (SQLServer, Oracle) gives MSSQL2ORACLE. Any pair with a server type not
    /// handled below gives UNDEFINED.
    /// </summary>
    public static ScriptMode GetComparedMode(DBServerType srv1, DBServerType srv2) 
    {
      ScriptMode retVal = ScriptMode.UNDEFINED;

      switch (srv1) 
      {
        case DBServerType.SQLServer:
          switch (srv2) 
          {
            case DBServerType.SQLServer:
              retVal = ScriptMode.MSSQL2MSSQL;
              break;
            case DBServerType.MySql:
              retVal = ScriptMode.MSSQL2MYSQL;
              break;
            case DBServerType.Oracle:
              retVal = ScriptMode.MSSQL2ORACLE;
              break;
          }
          break;
        case DBServerType.MySql:
          switch (srv2) 
          {
            case DBServerType.SQLServer:
              retVal = ScriptMode.MYSQL2MSSQL;
              break;
            case DBServerType.MySql:
              retVal = ScriptMode.MYSQL2MYSQL;
              break;
            case DBServerType.Oracle:
              retVal = ScriptMode.MYSQL2ORACLE;
              break;
          }
          break;
        case DBServerType.Oracle:
          switch (srv2) 
          {
            case DBServerType.SQLServer:
              retVal = ScriptMode.ORACLE2MSSQL;
              break;
            case DBServerType.MySql:
              retVal = ScriptMode.ORACLE2MYSQL;
              break;
            case DBServerType.Oracle:
              retVal = ScriptMode.ORACLE2ORACLE;
              break;
            default:
              break;
          }
          break;
      }
      return retVal;
    }

    /// <summary>
    /// Only SQL Server and Oracle pairs of the same server count as same-database. A MySQL schema
    /// is the database itself, so two MySQL databases always differ in it, as every other mode,
    /// UNDEFINED included, is treated as cross-server.
    /// </summary>
    protected bool CheckIsCrossDatabase(ScriptMode mode)
    {
      switch (mode)
      {
        case ScriptMode.MSSQL2MSSQL:
        case ScriptMode.ORACLE2ORACLE:
          return false;
        default:
          return true;
      }
    }

    /// <summary>
    /// Adds a copy of a row from the other DataSet to this one, marked DropInTarget. If this
    /// DataSet lacks the table, a table with the same column names, types and primary key is
    /// created first.
    /// </summary>
    protected void UpdateDeletedRows(DataRow dr) 
    {
      // The copy needs a table with the same name and column order, because values are moved
      // positionally through ItemArray below.
      if (DataSet.Tables[dr.Table.TableName] == null) 
      {
        DataTable dtTemp = new DataTable(dr.Table.TableName);

        for (int i = 0; i < dr.Table.Columns.Count; i++) 
        {
          DataColumn dcTemp = dr.Table.Columns[i];
          dtTemp.Columns.Add(dcTemp.ColumnName, dcTemp.DataType);
        }
        // The key is mapped by column name onto the new table, so later Rows.Find calls on it,
        // such as LockRow or a repeated CompareTo, keep working.
        dtTemp.PrimaryKey = Array.ConvertAll(dr.Table.PrimaryKey, c => dtTemp.Columns[c.ColumnName]);

        DataSet.Tables.Add(dtTemp);
      }
      DataSet.Tables[dr.Table.TableName].BeginLoadData();

      object[] objArray = new object[dr.Table.Columns.Count];
      // Copies positionally, so an existing table must have the source's columns in the same
      // order.
      dr.ItemArray.CopyTo(objArray, 0);
      DataRow newrow = DataSet.Tables[dr.Table.TableName].NewRow();
      newrow.ItemArray = objArray;

      // The copy is marked Deleted whatever the source mark was: the object exists only on the
      // other side.
      newrow["COMPARED"] = ((int) ComparedEnum.Deleted).ToString("D");
      // Any exception from Rows.Add is swallowed, and that copy is then absent from this DataSet.
      try 
      {
        DataSet.Tables[dr.Table.TableName].Rows.Add(newrow);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Compares the two rows field by field as strings through _comparator, reading the target by
    /// column name, so the column orders of the two tables may differ. Every source column must
    /// exist in the target. The first difference marks both rows Modified and stops the loop;
    /// otherwise both end Equal.
    /// </summary>
    protected void CompareRows(ref DataRow drSource, ref DataRow drTarget) 
    {
      bool foundDiff = false;
      for (int i = 0; i < drSource.Table.Columns.Count; i++) 
      {                
        if(CheckIsCrossDatabase(_mode))
        {
            // In cross-database modes, fields whose name contains "_SCHEMA" after the first
            // character are skipped. The provisional Equals mark is overwritten if a later field
            // differs.
            if(drSource.Table.Columns[i].ColumnName.IndexOf("_SCHEMA") > 0)
            {
              drSource["COMPARED"] = drTarget["COMPARED"] = ((int)ComparedEnum.Equal).ToString("D");
              continue;
            }
        }

        // For example, rows that differ only in a schema column are Equal in a cross-database mode
        // but Modified in MSSQL2MSSQL.
        if (!_comparator.Compare(drSource[i].ToString(),
              drTarget[drSource.Table.Columns[i].ColumnName].ToString())) 
        {
          drSource["COMPARED"] = drTarget["COMPARED"] = ((int) ComparedEnum.Modified).ToString("D");
          foundDiff = true;
          break;
        }
      }

     if (!foundDiff) 
      {
       drSource["COMPARED"] = drTarget["COMPARED"] = ((int) ComparedEnum.Equal).ToString("D");
      }
    }

    /// <summary>
    /// Works like CompareRows but first drops whole field groups by setting: collation fields,
    /// ORDINAL_POSITION, or the identity fields. For example, with SchemaIgnoreCollation on, two
    /// columns differing only in COLLATION_NAME end Equal.
    /// </summary>
    protected void CompareTableColumns(ref DataRow drSource,
            ref DataRow drTarget)
    {
      bool foundDiff = false;
      for (int i = 0; i < drSource.Table.Columns.Count; i++)
      {
        if (CheckIsCrossDatabase(_mode))
        {
          if (drSource.Table.Columns[i].ColumnName.IndexOf("_SCHEMA") > 0)
          {
            drSource["COMPARED"] = drTarget["COMPARED"] = ((int)ComparedEnum.Equal).ToString("D");
            continue;
          }
        }

        // Upper-cased so the setting checks below match whatever case the reader used for column
        // names.
        string cname = drSource.Table.Columns[i].ColumnName.ToUpper();
        if (!(CommonSettings.Default.SchemaIgnoreCollation && (cname == "COLLATION_NAME" || cname == "COLLATION_SCHEMA" || cname == "COLLATION_CATALOG")))
        {
            if (!(CommonSettings.Default.SchemaIgnoreColumnOrder && cname == "ORDINAL_POSITION"))
            {
                if (!(CommonSettings.Default.SchemaIgnoreIdentity && (cname == "IS_IDENTITY" || cname == "SEED_VALUE" || cname == "INCREMENT_VALUE" || cname == "IS_NOT_FOR_REPLICATION")))
                {
            if (!_comparator.Compare(drSource[i].ToString(),
                  drTarget[drSource.Table.Columns[i].ColumnName].ToString())) 
            {
              drSource["COMPARED"] = drTarget["COMPARED"] = ((int) ComparedEnum.Modified).ToString("D");
              foundDiff = true;
              break;
            }
          }
        }
            }
      }

      if (!foundDiff) 
      {
        drSource["COMPARED"] = drTarget["COMPARED"] = ((int) ComparedEnum.Equal).ToString("D");
      }
    }

    /// <summary>
    /// Appends scripts for this side's own collections and then arranges the final order.
    /// Foreign-key drops come first, other changed-constraint drops next, and then the text already
    /// in _sql. After that come schemas, tables, views, procedures, functions and triggers, with
    /// new foreign keys at the end, after every table has been scripted.
    /// </summary>
    protected void GetSQLDiffScript() 
    {
      if (_sql == null) 
      {
        _sql = new StringBuilder();
      }

      StringBuilder sbFK = new StringBuilder();
      List<string> syncFK = new List<string>();
      StringBuilder sbDropChangedConstraint = new StringBuilder();
      List<string> syncDropChangedConstraint = new List<string>();
      StringBuilder sbDropChangedConstraintFK = new StringBuilder();
      List<string> syncDropChangedConstraintFK = new List<string>();

      bool containsTable = false;
      bool containsView = false;
      bool containsSP = false;
      bool containsFunction = false;
      bool containsTrigger = false;

      if (_syncCmd == null) 
      {
        _syncCmd = new List<string>();
      }
      string tmpSql = string.Empty;

      // Schema scripts only in MSSQL2MSSQL mode, followed by GO so they run as their own batch
      // before the objects that may use them.
      if (_mode == ScriptMode.MSSQL2MSSQL) 
      {
        bool containsSchema = false;
        foreach (Schema scheme in _schemes) 
        {
          tmpSql = scheme.SQLScript(_mode, false);
          if (tmpSql != string.Empty) 
          {
            containsSchema = true;
            _sql.Append(tmpSql);
            _syncCmd.Add(tmpSql);
          }
        }

        if (containsSchema) 
        {
          _sql.Append("\\par GO \\par");
        }
      }

      foreach (Table tbl in _tables) 
      {
        tmpSql = tbl.SQLScript(_mode, false);

        // Foreign-key and changed-constraint texts are collected apart from the table script, to
        // be placed at the end and at the front once every table has been processed.
        if (tbl.SQLForeignKeysScript != string.Empty) 
        {
          sbFK.Append(tbl.SQLForeignKeysScript);
          syncFK.Add(tbl.SQLForeignKeysScript);
        }

        if (tbl.SQLDropChangedConstraints != string.Empty) 
        {
          sbDropChangedConstraint.Append(tbl.SQLDropChangedConstraints);
          syncDropChangedConstraint.Add(tbl.SQLDropChangedConstraints);
        }

        if (tbl.SQLDropChangedForeignKeyConstraints != string.Empty)
        {
          sbDropChangedConstraintFK.Append(tbl.SQLDropChangedForeignKeyConstraints);
          syncDropChangedConstraintFK.Add(tbl.SQLDropChangedForeignKeyConstraints);
        }

        if (tmpSql != string.Empty) 
        {
          containsTable = true;
          _sql.Append(tmpSql);
          _syncCmd.Add(tmpSql);
        }
      }

      if (containsTable) 
      {
        _sql.Append("\\par");
      }

      foreach (View vw in _views) 
      {
        tmpSql = vw.SQLScript(_mode, false);
        if (!string.IsNullOrEmpty(tmpSql))
        {
          containsView = true;
          _syncCmd.Add(tmpSql);
          string vwSql = tmpSql;
          // _syncCmd has already received the raw text; only the _sql copy is turned into RTF
          // paragraphs. For SQL Server targets a GO ends the batch, since a view definition must
          // be alone in its batch there.
          vwSql = vwSql.Replace(System.Environment.NewLine, "\\par ");
          vwSql = "\\par " + vwSql;

          if (_mode == ScriptMode.MSSQL2MSSQL
            || _mode == ScriptMode.ORACLE2MSSQL
            || _mode == ScriptMode.MYSQL2MSSQL)
          {
            vwSql += "\\par GO";
          }

          _sql.Append(vwSql);
        }
      }

      if (containsView) 
      {
        _sql.Append("\\par");
      }

      // Procedures, functions and triggers follow the same pattern as views: raw text to _syncCmd,
      // RTF text with GO for SQL Server targets to _sql.
      foreach (StoredProcedure sp in _storedProcedures) 
      {
        tmpSql = sp.SQLScript(_mode, false);
        if (!string.IsNullOrEmpty(tmpSql)) 
        {
          containsSP = true;
          _syncCmd.Add(tmpSql);
          string spSql = tmpSql;
          spSql = spSql.Replace(System.Environment.NewLine, "\\par ");
          spSql = "\\par " + spSql;

          if (_mode == ScriptMode.MSSQL2MSSQL
            || _mode == ScriptMode.ORACLE2MSSQL
            || _mode == ScriptMode.MYSQL2MSSQL)
          {
            spSql += "\\par GO";
          }

          _sql.Append(spSql);
        }
      }

      if (containsSP) 
      {
        _sql.Append(" \\par");
      }

      foreach (Function fn in _functions) 
      {
        tmpSql = fn.SQLScript(_mode, false);
        if (!string.IsNullOrEmpty(tmpSql)) 
        {
          containsFunction = true;
          _syncCmd.Add(tmpSql);
          string fnSql = tmpSql;
          fnSql = fnSql.Replace(System.Environment.NewLine, "\\par ");
          fnSql = "\\par " + fnSql;

          if (_mode == ScriptMode.MSSQL2MSSQL
            || _mode == ScriptMode.ORACLE2MSSQL
            || _mode == ScriptMode.MYSQL2MSSQL)
          {
            fnSql += "\\par GO";
          }

          _sql.Append(fnSql);
        }
      }

      if (containsFunction) 
      {
        _sql.Append(" \\par");
      }

      foreach (Trigger tgg in _triggers) 
      {
        tmpSql = tgg.SQLScript(_mode, false);
        if (!string.IsNullOrEmpty(tmpSql))
        {
          containsTrigger = true;
          _syncCmd.Add(tmpSql);
          string tggSql = tmpSql;
          tggSql = tggSql.Replace(System.Environment.NewLine, "\\par ");
          tggSql = "\\par " + tggSql;

          if (_mode == ScriptMode.MSSQL2MSSQL
            || _mode == ScriptMode.ORACLE2MSSQL
            || _mode == ScriptMode.MYSQL2MSSQL)
          {
            tggSql += "\\par GO";
          }

          _sql.Append(tggSql);
        }
      }

      if (containsTrigger) 
      {
        _sql.Append("\\par");
      }

      // Inserted at position 0 in two steps, so the foreign-key drops inserted second end up
      // before the other constraint drops, because a key still referenced by a foreign key cannot
      // be dropped first.
      _syncCmd.InsertRange(0, syncDropChangedConstraint);
      _sql.Insert(0, sbDropChangedConstraint);

      _syncCmd.InsertRange(0, syncDropChangedConstraintFK);
      _sql.Insert(0, sbDropChangedConstraintFK);

      // New foreign keys go last in both outputs, after all tables and columns they may reference
      // have been scripted.
      _syncCmd.AddRange(syncFK);
      _sql.Append(sbFK);
    }

    /// <summary>
    /// Scripts objects the other side marks New, which exist only there, and the changes needed for
    /// tables the other side marks Modified. It then appends this side's own scripts by calling the
    /// parameterless overload.
    /// </summary>
    protected void GetSQLDiffScript(DatabaseSchema dbCompareTo) 
    {
      string tmpSql = string.Empty;
      StringBuilder sbFK = new StringBuilder();

      if (_sql == null) 
      {
        _sql = new StringBuilder();
      }
      if (_syncCmd == null) 
      {
        _syncCmd = new List<string>();
      }

      // Recomputed from the two server types; inside CompareTo this is the same value CompareTo
      // already set.
      _mode = GetComparedMode(this.ServerType, dbCompareTo.ServerType);

      bool containsTable = false;
      bool containsView = false;
      bool containsSP = false;
      bool containsFunction = false;
      bool containsTrigger = false;
      bool containsSchema = false;
      
      if (_mode == ScriptMode.MSSQL2MSSQL)
      {
        foreach (Schema schm in dbCompareTo.Schemes) 
        {
          if (schm.Compared == ComparedEnum.New) 
          {
            tmpSql = schm.SQLScript(_mode, true);
            _sql.Append(tmpSql);
            _syncCmd.Add(tmpSql);
            containsSchema = true;
          }
        }

        if (containsSchema) 
        {
          _sql.Append("\\par");
        }
      }

      // Only New and Modified tables of the other side produce script here; Equal, Deleted and
      // DoNotCompare tables are passed over.
      foreach (Table tbl in dbCompareTo.Tables) 
      {
        #region tables
        if (tbl.Compared == ComparedEnum.New)
        {
          tmpSql = tbl.SQLScript(_mode, true);

          if (tbl.SQLForeignKeysScript != string.Empty) 
          {
            sbFK.Append(tbl.SQLForeignKeysScript);
            // Foreign-key texts go to the front of _syncCmd while the table scripts are appended,
            // so in the sync list they come before everything this method adds.
            _syncCmd.Insert(0, tbl.SQLForeignKeysScript);
          }

          if (tmpSql != string.Empty) 
          {
            containsTable = true;            
            _sql.Append(tmpSql);
            _syncCmd.Add(tmpSql);
          }
        }
        else if (tbl.Compared == ComparedEnum.Modified)
        {
          // For a Modified table, constraint drops come before column drops, and then only indexes
          // the other side marks New are scripted.
          tmpSql = tbl.SQLDropConstraints(_mode);
          tmpSql += tbl.SQLDropColumns(_mode);
          foreach (Index idx in tbl.Indexes) 
          {
            if (idx.Compared == ComparedEnum.New) 
            {
              tmpSql += idx.SQLScript(_mode, true);
            }
          }

          if (tbl.SQLForeignKeysScript != string.Empty) 
          {
            sbFK.Append(tbl.SQLForeignKeysScript);
            _syncCmd.Insert(0, tbl.SQLForeignKeysScript);
          }

          if (tmpSql != string.Empty) 
          {
            containsTable = true;
            _sql.Append(tmpSql);
            _syncCmd.Add(tmpSql);
          }
        }
        #endregion
      }

      // sbFK is never null here, so its text, possibly empty, is always put before everything this
      // method appended to _sql.
      if (sbFK != null) 
      {
        _sql.Insert(0, sbFK.ToString());
      }

      if (containsTable) 
      {
        _sql.Append("\\par");
      }

      foreach (View vw in dbCompareTo.Views) 
      {
        if (vw.Compared == ComparedEnum.New) 
        {
          tmpSql = vw.SQLScript(_mode, true);
          if (tmpSql != string.Empty) 
          {
            containsView = true;
            _sql.Append(tmpSql);
            _syncCmd.Add(tmpSql);
          }
        }
      }

      if (containsView) 
      {
        _sql.Append("\\par");
      }

      foreach (StoredProcedure sp in dbCompareTo.StoredProcedures) 
      {
        if (sp.Compared == ComparedEnum.New) 
        {
          tmpSql = sp.SQLScript(_mode, true);
          if (tmpSql != string.Empty) 
          {
            containsSP = true;
            _sql.Append(tmpSql);
            _syncCmd.Add(tmpSql);
          }
        }
      }

      if (containsSP) 
      {
        _sql.Append("\\par");
      }

      foreach (Function fn in dbCompareTo.Functions) 
      {
        if (fn.Compared == ComparedEnum.New) 
        {
          tmpSql = fn.SQLScript(_mode, true);
          if (tmpSql != string.Empty) 
          {
            containsFunction = true;
            _sql.Append(tmpSql);
            _syncCmd.Add(tmpSql);
          }
        }
      }

      if (containsFunction) 
      {
        _sql.Append("\\par");
      }

      foreach (Trigger tgg in dbCompareTo.Triggers) 
      {
        if (tgg.Compared == ComparedEnum.New) 
        {
          tmpSql = tgg.SQLScript(_mode, true);
          if (tmpSql != string.Empty) 
          {
            containsTrigger = true;
            _sql.Append(tmpSql);
            _syncCmd.Add(tmpSql);
          }
        }
      }

      if (containsTrigger) 
      {
        _sql.Append("\\par");
      }

      // The parameterless overload appends this side's own scripts and then puts its constraint
      // drops at the very front, ahead of the foreign-key text inserted above.
      GetSQLDiffScript();
    }
    #endregion
  }
}
