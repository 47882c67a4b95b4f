/*
 * Holds one table constraint and renders it as a constraint clause in RTF markup for a chosen
 * source-to-target database pair. A caller fills in the kind (directly or from catalog text
 * through SetType), the constrained columns and, for foreign keys, the referenced table and
 * columns; SQLScript then picks one of nine renderers by ScriptMode. Each renderer switches on the
 * kind, quotes identifiers in the target's style (square brackets, backticks or double quotes),
 * joins column lists with commas, and returns an empty string for kinds it has no case for.
 * Keywords are wrapped in the RTF \cf3 and \cf0 color switches, and \par starts a new RTF
 * paragraph.
 */
using System;
using System.Xml.Serialization;
using System.Data;
using Common.Collections;

namespace Common
{
    /// <summary>
    /// Carries a constraint's kind and columns plus, for foreign keys, the referenced table and its
    /// columns; all renderers read these at call time, so they must be set before any SQLScript
    /// call.
    /// </summary>
    public class Constraint : SQLObject, IConstraint, IDbCompare
    {
        /// <summary>
        /// Kind of constraint; selects the branch taken in every SQLScript* renderer. Set through
        /// Type or SetType.
        /// </summary>
        private ConstraintType _type;
        /// <summary>
        /// Constrained columns of this table, emitted in collection order; the CHECK and DEFAULT
        /// branches read only the first entry.
        /// </summary>
        private ConstraintColumnCollection _columns;
        /// <summary>
        /// Used only by FOREIGN KEY branches: the referenced table's columns, emitted in order
        /// inside the REFERENCES list.
        /// </summary>
        private ConstraintColumnCollection _referencedColumns;
        /// <summary>
        /// Referenced table for FOREIGN KEY; null after construction, and concatenating null adds
        /// nothing, so the output would read "REFERENCES  (" with no table name.
        /// </summary>
        private string _referencedTableName;
        /// <summary>
        /// One generator for every PRIMARY key name, so each gets its own suffix.
        /// </summary>
        private static readonly Random _primarySuffix = new Random();


        /// <summary>
        /// Leaves both column collections and the referenced table name null, so Columns and
        /// ReferencedColumns must be assigned before any renderer reads their Count.
        /// </summary>
        private Constraint()
        {
        }


        /// <summary>
        /// Creates a constraint marked ComparedEnum.New by delegating to the two-argument
        /// constructor.
        /// </summary>
        public Constraint(string name) :
            this(name, ComparedEnum.New)
        {
        }

        /// <summary>
        /// Passes name and compare state to the base type and starts with empty column lists, so a
        /// renderer called before any column is added emits "()" for PK, UNIQUE and FK lists.
        /// </summary>
        public Constraint(string name, ComparedEnum compared)
            : base(name, compared)
        {
            _columns = new ConstraintColumnCollection();
            _referencedColumns = new ConstraintColumnCollection();
            _referencedTableName = null;
        }



        /// <summary>
        /// to set constraint type from string
        /// </summary>
        public void SetType(string sType)
        {
            // Matching is exact and case-sensitive; any other text, such as "primary key" or null,
            // hits no case and leaves _type as it was.
            switch (sType)
            {
                case "CHECK":
                    _type = ConstraintType.CHECK;
                    break;
                case "FOREIGN KEY":
                    _type = ConstraintType.FOREIGN_KEY;
                    break;
                case "UNIQUE":
                    _type = ConstraintType.UNIQUE;
                    break;
                case "PRIMARY KEY":
                    _type = ConstraintType.PRIMARY_KEY;
                    break;
                case "DEFAULT":
                    _type = ConstraintType.DEFAULT;
                    break;
            }
        }




        /// <summary>
        /// XmlIgnore keeps this property out of XmlSerializer output, as it does for Columns,
        /// ReferencedTableName and ReferencedColumns; of this class's own properties only Compare
        /// is written.
        /// </summary>
        [XmlIgnore]
        public ConstraintType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        /// <summary>
        /// The setter replaces the whole collection with no null check, and every renderer reads
        /// Columns.Count.
        /// </summary>
        [XmlIgnore]
        public ConstraintColumnCollection Columns
        {
            get
            {
                return _columns;
            }
            set
            {
                _columns = value;
            }
        }


        [XmlIgnore]
        public string ReferencedTableName
        {
            get
            {
                return _referencedTableName;
            }
            set
            {
                _referencedTableName = value;
            }
        }

        /// <summary>
        /// Only the FOREIGN KEY branches read this collection; other kinds ignore it.
        /// </summary>
        [XmlIgnore]
        public ConstraintColumnCollection ReferencedColumns
        {
            get
            {
                return _referencedColumns;
            }
            set
            {
                _referencedColumns = value;
            }
        }



        /// <summary>
        /// A mode value outside the nine cases leaves script as string.Empty, which is also what a
        /// renderer returns for an unhandled kind, so callers cannot tell the two apart from the
        /// result.
        /// </summary>
        public string SQLScript(ScriptMode mode)
        {
            string script = string.Empty;
            switch (mode)
            {
                case ScriptMode.MSSQL2MSSQL:
                    script = SQLScriptMSSQL2MSSQL();
                    break;
                case ScriptMode.MSSQL2MYSQL:
                    script = SQLScriptMSSQL2MYSQL();
                    break;
                case ScriptMode.MYSQL2MSSQL:
                    script = SQLScriptMYSQL2MSSQL();
                    break;
                case ScriptMode.MYSQL2MYSQL:
                    script = SQLScriptMYSQL2MYSQL();
                    break;
                case ScriptMode.MSSQL2ORACLE:
                    script = SQLScriptMSSQL2ORACLE();
                    break;
                case ScriptMode.MYSQL2ORACLE:
                    script = SQLScriptMYSQL2ORACLE();
                    break;
                case ScriptMode.ORACLE2MSSQL:
                    script = SQLScriptORACLE2MSSQL();
                    break;
                case ScriptMode.ORACLE2MYSQL:
                    script = SQLScriptORACLE2MYSQL();
                    break;
                case ScriptMode.ORACLE2ORACLE:
                    script = SQLScriptORACLE2ORACLE();
                    break;
            }
            return script;
        }

        #region --- SQLScriptMSSQL2MSSQL --------------------------------------
        /// <summary>
        /// MSSQL target: identifiers go in square brackets. For a PRIMARY KEY named PK_T on columns
        /// Id and Code, the text with RTF codes removed is ", CONSTRAINT [PK_T] PRIMARY KEY
        /// ([Id],[Code])".
        /// </summary>
        public string SQLScriptMSSQL2MSSQL()
        {
            string script = string.Empty;
            // One counter per case; each loop uses its own.
            int i, j, k, l;
            switch (_type)
            {
                case ConstraintType.PRIMARY_KEY:
                    // PRIMARY KEY and UNIQUE open with ", " so the clause can follow a prior item
                    // in a list; FOREIGN KEY, CHECK and DEFAULT open with a single space instead.
                    script += ", " +
                        @"\cf3 	 CONSTRAINT \cf0 [" + Name + "] " +
                        @"\cf3 PRIMARY KEY \cf0 (";
                    for (i = 0; i < Columns.Count; i++)
                    {
                        script += "[" + Columns[i].ToString() + "]";
                        // A comma follows every column but the last: two columns give "[a]," then
                        // "[b]", and zero columns leave the list as "()".
                        if (i != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    script += ")";
                    break;
                case ConstraintType.UNIQUE:
                    script += ", " +
                        @"	 \cf3 CONSTRAINT \cf0 [" + Name + "] " +
                        @"\cf3 UNIQUE \cf0 (";
                    for (j = 0; j < Columns.Count; j++)
                    {
                        script += "[" + Columns[j].ToString() + "]";
                        if (j != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    script += ")";
                    break;
                case ConstraintType.FOREIGN_KEY:
                    script += " " +
                        @"\cf3 	 CONSTRAINT \cf0 [" + Name + "] " +
                        @"\cf3 FOREIGN KEY \cf0 (";
                    for (k = 0; k < Columns.Count; k++)
                    {
                        script += "[" + Columns[k].ToString() + "]";
                        if (k != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    script += ") ";

                    // The referenced table name is inserted as given, without brackets, while the
                    // referenced columns are bracketed.
                    script += " " +
                        @"\cf3 REFERENCES \cf0 " + ReferencedTableName + " (";
                    for (l = 0; l < ReferencedColumns.Count; l++)
                    {
                        script += "[" + ReferencedColumns[l].ToString() + "]";
                        if (l != ReferencedColumns.Count - 1)
                        {
                            script += ",";
                        }
                    }

                    script += ")";
                    break;
                case ConstraintType.CHECK:
                    // CHECK needs at least one entry in Columns; only Columns[0].CheckClause is
                    // used, and it is emitted without added parentheses, so it must carry its own.
                    script += " " +
                        @"\cf3 	 CONSTRAINT \cf0 [" + Name + "] " +
                        @"\cf3 CHECK \cf0 " + Columns[0].CheckClause;
                    break;
                case ConstraintType.DEFAULT:
                    // DEFAULT reuses CheckClause as the default expression and Columns[0].Name as
                    // the target column, unbracketed: clause "(0)" on column Qty gives "CONSTRAINT
                    // [DF_X] DEFAULT (0) FOR Qty".
                    script += " " +
                        @"\cf3 	 CONSTRAINT \cf0 [" + Name + "] " +
                        @"\cf3 DEFAULT \cf0 " + Columns[0].CheckClause + " " +
                        @"\cf3 FOR \cf0 " + Columns[0].Name;
                    break;
            }
            return script;
        }
        #endregion


        #region --- SQLScriptMSSQL2MYSQL -------------------------------------
        /// <summary>
        /// MySQL target: identifiers go in backticks. Only PRIMARY KEY, UNIQUE and FOREIGN KEY
        /// produce text; CHECK and DEFAULT return an empty string.
        /// </summary>
        public string SQLScriptMSSQL2MYSQL()
        {
            string script = string.Empty;
            switch (_type)
            {
                case ConstraintType.PRIMARY_KEY:
                    // A key named exactly "PRIMARY" is written with no constraint name, giving ",
                    // CONSTRAINT PRIMARY KEY (`id`)"; any other name is placed in backticks.
                    if (Name != "PRIMARY")
                    {
                        script += ", " +
                            @"\cf3 	 CONSTRAINT \cf0 `" + Name + "` " +
                            @"\cf3 PRIMARY KEY \cf0 (";
                    }
                    else
                    {
                        script += ", " +
                            @"\cf3 	 CONSTRAINT PRIMARY KEY \cf0 (";
                    }
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        script += "`" + Columns[i].ToString() + "`";
                        if (i != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    script += ")";
                    break;
                case ConstraintType.UNIQUE:
                    // UNIQUE is written with no CONSTRAINT keyword or name, just "UNIQUE
                    // (`a`,`b`)", and ends with a trailing space.
                    script += ", " +
                        @"\cf3 	 UNIQUE \cf0 (";
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        script += "`" + Columns[i].ToString() + "`";
                        if (i != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    script += ") ";
                    break;
                case ConstraintType.FOREIGN_KEY:
                    script += " " +
                        @"\cf3 	 CONSTRAINT \cf0 `" + Name + "` " +
                        @"\cf3 FOREIGN KEY \cf0 (";
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        script += "`" + Columns[i].ToString() + "`";
                        if (i != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    script += ") ";

                    // Here the referenced table is backtick-quoted as well, for example
                    // "REFERENCES `orders` (`id`)".
                    script += " " +
                        @"\cf3 REFERENCES \cf0 `" + ReferencedTableName + "` (";
                    for (int i = 0; i < ReferencedColumns.Count; i++)
                    {
                        script += "`" + ReferencedColumns[i].ToString() + "`";
                        if (i != ReferencedColumns.Count - 1)
                        {
                            script += ",";
                        }
                    }

                    script += ")";
                    break;
            }
            return script;
        }
        #endregion


        #region --- SQLScriptMYSQL2MSSQL -------------------------------------
        /// <summary>
        /// MySQL to MSSQL: bracket quoting as in SQLScriptMSSQL2MSSQL, but a key named "PRIMARY"
        /// gets a random suffix and UNIQUE opens with an RTF \par break. CHECK and DEFAULT produce
        /// nothing.
        /// </summary>
        public string SQLScriptMYSQL2MSSQL()
        {
            string script = string.Empty;
            switch (_type)
            {
                case ConstraintType.PRIMARY_KEY:
                    // Stays empty for any name other than "PRIMARY", so those names pass through
                    // unchanged.
                    string UniqueName = "";
                    if (Name == "PRIMARY")
                    {
                        // The shared generator gives each key its own value, in 0 to 1000010
                        // because the upper bound passed to Next is exclusive.
                        int nt = _primarySuffix.Next(1000011);
                        // A draw of 4821 gives the name PRIMARY_4821 and the clause "CONSTRAINT
                        // [PRIMARY_4821] PRIMARY KEY (...)"; a new value is drawn on every call,
                        // so rendering the same constraint twice yields two different names.
                        UniqueName = "_" + nt.ToString();
                    }
                    script += ", " +
                        @"\cf3 	 CONSTRAINT \cf0 [" + Name + UniqueName + "] " +
                        @"\cf3 PRIMARY KEY \cf0 (";
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        script += "[" + Columns[i].ToString() + "]";
                        if (i != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    script += ")";
                    break;
                case ConstraintType.UNIQUE:
                    // The \par starts a new RTF paragraph before the UNIQUE clause.
                    script += ", " +
                        @"\par \cf3 	 CONSTRAINT \cf0 [" + Name + "] " +
                        @"\cf3 UNIQUE \cf0 (";
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        script += "[" + Columns[i].ToString() + "]";
                        if (i != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    script += ")";
                    break;
                case ConstraintType.FOREIGN_KEY:
                    script += " " +
                        @"\cf3 	 CONSTRAINT \cf0 [" + Name + "] " +
                        @"\cf3 FOREIGN KEY \cf0 (";
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        script += "[" + Columns[i].ToString() + "]";
                        if (i != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    script += ") ";

                    // As in SQLScriptMSSQL2MSSQL, the referenced table name is not bracketed.
                    script += " " +
                        @"\cf3 REFERENCES \cf0 " + ReferencedTableName + " (";
                    for (int i = 0; i < ReferencedColumns.Count; i++)
                    {
                        script += "[" + ReferencedColumns[i].ToString() + "]";
                        if (i != ReferencedColumns.Count - 1)
                        {
                            script += ",";
                        }
                    }

                    script += ")";
                    break;
            }
            return script;
        }
        #endregion


        #region --- SQLScriptMYSQL2MYSQL -------------------------------------
        /// <summary>
        /// MySQL to MySQL: same output as SQLScriptMSSQL2MYSQL except for whitespace in the UNIQUE
        /// clause, which puts the tab before the color switch and ends without a trailing space.
        /// </summary>
        public string SQLScriptMYSQL2MYSQL()
        {
            string script = string.Empty;
            switch (_type)
            {
                case ConstraintType.PRIMARY_KEY:
                    // Same rule as in SQLScriptMSSQL2MYSQL: a key named "PRIMARY" is emitted
                    // without a name.
                    if (Name != "PRIMARY")
                    {
                        script += ", " +
                            @"\cf3 	 CONSTRAINT \cf0 `" + Name + "` " +
                            @"\cf3 PRIMARY KEY \cf0 (";
                    }
                    else
                    {
                        script += ", " +
                            @"\cf3 	 CONSTRAINT PRIMARY KEY \cf0 (";
                    }
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        script += "`" + Columns[i].ToString() + "`";
                        if (i != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    script += ")";
                    break;
                case ConstraintType.UNIQUE:
                    script += ", " +
                        @"	 \cf3 UNIQUE \cf0 (";
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        script += "`" + Columns[i].ToString() + "`";
                        if (i != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    script += ")";
                    break;
                case ConstraintType.FOREIGN_KEY:
                    script += " " +
                        @"\cf3 	 CONSTRAINT \cf0 `" + Name + "` " +
                        @"\cf3 FOREIGN KEY \cf0 (";
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        script += "`" + Columns[i].ToString() + "`";
                        if (i != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    script += ") ";

                    script += " " +
                        @"\cf3 REFERENCES \cf0 `" + ReferencedTableName + "` (";
                    for (int i = 0; i < ReferencedColumns.Count; i++)
                    {
                        script += "`" + ReferencedColumns[i].ToString() + "`";
                        if (i != ReferencedColumns.Count - 1)
                        {
                            script += ",";
                        }
                    }

                    script += ")";
                    break;
            }
            return script;
        }
        #endregion


        #region --- SQLScriptMSSQL2ORACLE ------------------------------------
        /// <summary>
        /// Oracle target: identifiers go in double quotes, written as "" inside the verbatim
        /// strings and \" in the regular ones. For a PRIMARY KEY PK_T on column ID, the text
        /// without RTF codes is ", CONSTRAINT "PK_T" PRIMARY KEY ("ID")".
        /// </summary>
        public string SQLScriptMSSQL2ORACLE()
        {
            string script = string.Empty;
            int i, j, k, l;
            switch (_type)
            {
                case ConstraintType.PRIMARY_KEY:
                    script += ", " +
                        @"\cf3 	 CONSTRAINT \cf0 """ + Name + "\" " +
                        @"\cf3 PRIMARY KEY \cf0 (";
                    for (i = 0; i < Columns.Count; i++)
                    {
                        script += "\"" + Columns[i].ToString() + "\"";
                        if (i != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    script += ")";
                    break;
                case ConstraintType.UNIQUE:
                    script += ", " +
                        @"	 \cf3 CONSTRAINT \cf0 """ + Name + "\" " +
                        @"\cf3 UNIQUE \cf0 (";
                    for (j = 0; j < Columns.Count; j++)
                    {
                        script += "\"" + Columns[j].ToString() + "\"";
                        if (j != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    script += ")";
                    break;
                case ConstraintType.FOREIGN_KEY:
                    script += " " +
                        @"\cf3 	 CONSTRAINT \cf0 """ + Name + "\" " +
                        @"\cf3 FOREIGN KEY \cf0 (";
                    for (k = 0; k < Columns.Count; k++)
                    {
                        script += "\"" + Columns[k].ToString() + "\"";
                        if (k != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    script += ") ";

                    // The referenced table is quoted too, for example REFERENCES "ORDERS" ("ID").
                    script += " " +
                        @"\cf3 REFERENCES \cf0 """ + ReferencedTableName + "\" (";
                    for (l = 0; l < ReferencedColumns.Count; l++)
                    {
                        script += "\"" + ReferencedColumns[l].ToString() + "\"";
                        if (l != ReferencedColumns.Count - 1)
                        {
                            script += ",";
                        }
                    }

                    script += ")";
                    break;
                case ConstraintType.CHECK:
                    // CHECK wraps Columns[0].CheckClause in parentheses, so clause QTY > 0 becomes
                    // CONSTRAINT "CK_Q" CHECK (QTY > 0); Columns must hold at least one entry.
                    script += " " +
                        @"\cf3 	 CONSTRAINT \cf0 " + "\"" + Name + "\"" +
                        @" \cf3 CHECK \cf0 (" +
                        Columns[0].CheckClause + ")";
                    break;
                // DEFAULT has a case here but appends nothing, so the result is the same empty
                // string as for an unlisted kind.
                case ConstraintType.DEFAULT:
                    break;
            }
            return script;
        }
        #endregion


        #region --- SQLScriptMYSQL2ORACLE -------------------------------------
        /// <summary>
        /// MySQL to Oracle: double-quote quoting as in SQLScriptMSSQL2ORACLE, but RTF \par breaks
        /// surround the PRIMARY KEY, UNIQUE and CHECK clauses, and CHECK opens with ", " rather
        /// than a space.
        /// </summary>
        public string SQLScriptMYSQL2ORACLE()
        {
            string script = string.Empty;
            int i, j, k, l;
            switch (_type)
            {
                case ConstraintType.PRIMARY_KEY:
                    script += ", " +
                        @"\cf3 CONSTRAINT \cf0 """ + Name + "\" " +
                        @"\cf3 PRIMARY KEY \cf0 (";
                    for (i = 0; i < Columns.Count; i++)
                    {
                        script += "\"" + Columns[i].ToString() + "\"";
                        if (i != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    // After the key list, \par and a tab start the next RTF line.
                    script += ")" + @"\par 	";
                    break;
                case ConstraintType.UNIQUE:
                    // UNIQUE opens with \par and a tab and, at its end, closes with another \par.
                    script += ", " +                        
                        @"\par 	 \cf3 CONSTRAINT \cf0 """ + Name + "\" " +
                        @"\cf3 UNIQUE \cf0 (";
                    for (j = 0; j < Columns.Count; j++)
                    {
                        script += "\"" + Columns[j].ToString() + "\"";
                        if (j != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    script += ")" + @"\par ";
                    break;
                case ConstraintType.FOREIGN_KEY:
                    script += " " +
                        @"\cf3 	 CONSTRAINT \cf0 """ + Name + "\" " +
                        @"\cf3 FOREIGN KEY \cf0 (";
                    for (k = 0; k < Columns.Count; k++)
                    {
                        script += "\"" + Columns[k].ToString() + "\"";
                        if (k != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    script += ") ";

                    script += " " +
                        @"\cf3 REFERENCES \cf0 """ + ReferencedTableName + "\" (";
                    for (l = 0; l < ReferencedColumns.Count; l++)
                    {
                        script += "\"" + ReferencedColumns[l].ToString() + "\"";
                        if (l != ReferencedColumns.Count - 1)
                        {
                            script += ",";
                        }
                    }

                    script += ")";
                    break;
                case ConstraintType.CHECK:
                    // CHECK opens with ", " and a \par break, wraps the first column's CheckClause
                    // in parentheses, and ends with \par; Columns must hold at least one entry.
                    script += ", " +
                        @"\par 	 \cf3 CONSTRAINT \cf0 " + "\"" + Name + "\"" +
                        @" \cf3 CHECK \cf0 (" +
                        Columns[0].CheckClause + ") " +
                        @"\par";
                    break;
                // DEFAULT appends nothing and returns an empty string.
                case ConstraintType.DEFAULT:
                    break;
            }
            return script;
        }
        #endregion


        #region --- SQLScriptORACLE2MSSQL ------------------------------------
        /// <summary>
        /// Oracle to MSSQL: bracket quoting as in SQLScriptMSSQL2MSSQL, with slightly different
        /// whitespace around UNIQUE; DEFAULT has no case and returns an empty string.
        /// </summary>
        public string SQLScriptORACLE2MSSQL()
        {
            string script = string.Empty;
            int i, j, k, l;
            switch (_type)
            {
                case ConstraintType.PRIMARY_KEY:
                    script += ", " +
                        @"\cf3 	 CONSTRAINT \cf0 [" + Name + "] " +
                        @"\cf3 PRIMARY KEY \cf0 (";
                    for (i = 0; i < Columns.Count; i++)
                    {
                        script += "[" + Columns[i].ToString() + "]";
                        if (i != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    script += ")";
                    break;
                case ConstraintType.UNIQUE:
                    script += ", " +
                        @"\cf3 	 CONSTRAINT \cf0 [" + Name + "] " +
                        @"\cf3 UNIQUE \cf0 (";
                    for (j = 0; j < Columns.Count; j++)
                    {
                        script += "[" + Columns[j].ToString() + "]";
                        if (j != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    script += ")";
                    break;
                case ConstraintType.FOREIGN_KEY:
                    script += " " +
                        @"\cf3 	 CONSTRAINT \cf0 [" + Name + "] " +
                        @"\cf3 FOREIGN KEY \cf0 (";
                    for (k = 0; k < Columns.Count; k++)
                    {
                        script += "[" + Columns[k].ToString() + "]";
                        if (k != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    script += ") ";

                    // The referenced table name is inserted unbracketed.
                    script += " " +
                        @"\cf3 REFERENCES \cf0 " + ReferencedTableName + " (";
                    for (l = 0; l < ReferencedColumns.Count; l++)
                    {
                        script += "[" + ReferencedColumns[l].ToString() + "]";
                        if (l != ReferencedColumns.Count - 1)
                        {
                            script += ",";
                        }
                    }

                    script += ")";
                    break;
                case ConstraintType.CHECK:
                    // The clause follows the CHECK keyword with no \cf0 switch in between and
                    // without added parentheses; Columns must hold at least one entry.
                    script += " " +
                        @"\cf3 	 CONSTRAINT \cf0 [" + Name + "] " +
                        @"\cf3 CHECK " + Columns[0].CheckClause;
                    break;
            }
            return script;
        }
        #endregion


        #region --- SQLScriptORACLE2MYSQL -------------------------------------
        /// <summary>
        /// Oracle to MySQL: backtick quoting and the "PRIMARY" naming rule of SQLScriptMSSQL2MYSQL;
        /// UNIQUE opens with an RTF \par break. CHECK and DEFAULT return an empty string.
        /// </summary>
        public string SQLScriptORACLE2MYSQL()
        {
            string script = string.Empty;
            switch (_type)
            {
                case ConstraintType.PRIMARY_KEY:
                    if (Name != "PRIMARY")
                    {
                        script += ", " +
                            @"\cf3 	 CONSTRAINT \cf0 `" + Name + "` " +
                            @"\cf3 PRIMARY KEY \cf0 (";
                    }
                    else
                    {
                        script += ", " +
                            @"\cf3 	 CONSTRAINT PRIMARY KEY \cf0 (";
                    }
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        script += "`" + Columns[i].ToString() + "`";
                        if (i != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    script += ")";
                    break;
                case ConstraintType.UNIQUE:
                    // The UNIQUE clause has no constraint name and starts on a new RTF paragraph.
                    script += ", " +                        
                        @"\par 	  \cf3 UNIQUE \cf0 (";
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        script += "`" + Columns[i].ToString() + "`";
                        if (i != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    script += ")";
                    break;
                case ConstraintType.FOREIGN_KEY:
                    script += " " +
                        @"\cf3 	 CONSTRAINT \cf0 `" + Name + "` " +
                        @"\cf3 FOREIGN KEY \cf0 (";
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        script += "`" + Columns[i].ToString() + "`";
                        if (i != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    script += ") ";

                    // The referenced table is backtick-quoted, for example REFERENCES `orders`
                    // (`id`).
                    script += " " +
                        @"\cf3 REFERENCES \cf0 `" + ReferencedTableName + "` (";
                    for (int i = 0; i < ReferencedColumns.Count; i++)
                    {
                        script += "`" + ReferencedColumns[i].ToString() + "`";
                        if (i != ReferencedColumns.Count - 1)
                        {
                            script += ",";
                        }
                    }

                    script += ")";
                    break;
            }
            return script;
        }
        #endregion


        #region --- SQLScriptORACLE2ORACLE -----------------------------------
        /// <summary>
        /// Oracle to Oracle: double-quote quoting as in SQLScriptMSSQL2ORACLE, but CHECK opens with
        /// ", " and a tab, and its clause is wrapped in parentheses.
        /// </summary>
        public string SQLScriptORACLE2ORACLE()
        {
            string script = string.Empty;
            int i, j, k, l;
            switch (_type)
            {
                case ConstraintType.PRIMARY_KEY:
                    script += ", " +
                        @"\cf3 	 CONSTRAINT \cf0 """ + Name + "\" " +
                        @"\cf3 PRIMARY KEY \cf0 (";
                    for (i = 0; i < Columns.Count; i++)
                    {
                        script += "\"" + Columns[i].ToString() + "\"";
                        if (i != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    script += ")";
                    break;
                case ConstraintType.UNIQUE:
                    script += ", " +
                        @"	 \cf3 CONSTRAINT \cf0 """ + Name + "\" " +
                        @"\cf3 UNIQUE \cf0 (";
                    for (j = 0; j < Columns.Count; j++)
                    {
                        script += "\"" + Columns[j].ToString() + "\"";
                        if (j != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    script += ")";
                    break;
                case ConstraintType.FOREIGN_KEY:
                    script += " " +
                        @"\cf3 	 CONSTRAINT \cf0 """ + Name + "\" " +
                        @"\cf3 FOREIGN KEY \cf0 (";
                    for (k = 0; k < Columns.Count; k++)
                    {
                        script += "\"" + Columns[k].ToString() + "\"";
                        if (k != Columns.Count - 1)
                        {
                            script += ",";
                        }
                    }
                    script += ") ";

                    script += " " +
                        @"\cf3 REFERENCES \cf0 """ + ReferencedTableName + "\" (";
                    for (l = 0; l < ReferencedColumns.Count; l++)
                    {
                        script += "\"" + ReferencedColumns[l].ToString() + "\"";
                        if (l != ReferencedColumns.Count - 1)
                        {
                            script += ",";
                        }
                    }

                    script += ")";
                    break;
                case ConstraintType.CHECK:
                    // Only Columns[0].CheckClause is used, so Columns must hold at least one
                    // entry.
                    script += ", " +
                        @"	 \cf3 CONSTRAINT \cf0 " + "\"" + Name + "\"" +
                        @" \cf3 CHECK \cf0 (" +
                        Columns[0].CheckClause + ")";
                    break;
                // DEFAULT appends nothing, so it yields an empty string.
                case ConstraintType.DEFAULT:
                    break;
            }
            return script;
        }

        #endregion



        /// <summary>
        /// Written by XmlSerializer as an XML attribute, unlike this class's other properties; it
        /// reads and writes _compare directly.
        /// </summary>
        [XmlAttribute]
        public bool Compare
        {
            get
            {
                return _compare;
            }
            set
            {
                _compare = value;
            }
        }

        /// <summary>
        /// Protected, so derived types can change it without the property; every new instance
        /// starts with true.
        /// </summary>
        protected bool _compare = true;

    }
}
