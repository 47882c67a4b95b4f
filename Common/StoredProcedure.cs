/*
 * Models a stored procedure read from one server and writes the script that brings it to another.
 * SQLScript chooses drop, create or alter from bNotExistInMaster and Compared. SQLCreate, SQLAlter
 * and SQLDrop switch on ScriptMode to one writer per source-target pair, and the per-pair alter
 * methods call back into SQLAlter. Only same-engine creates reuse the stored Definition;
 * cross-engine creates give an empty stub or nothing. Output carries RTF colour and paragraph
 * codes.
 */
using System;
using System.Xml.Serialization;

using Common.Collections;

namespace Common
{
    /// <summary>
    /// Stored procedure that can be scripted for the supported database pairs, as its sibling
    /// Function is.
    /// </summary>
    public class StoredProcedure : SQLObject, ISQLScriptable, IStoredProcedure, IDbCompare
    {
        protected string _schema;
        protected ParameterCollection _parameters;
        protected string _definition;
        protected string _paramList;
        /// <summary>
        /// Procedures take part in a comparison unless switched off. Only this flag, Name and
        /// Schema are XML attributes.
        /// </summary>
        protected bool _compare = true;

        private StoredProcedure()
        {
        }

        public StoredProcedure(string name)
            : this(name, ComparedEnum.New)
        {
        }

        public StoredProcedure(string name, ComparedEnum compare) : base(name, compare)
        {
            // New procedures start with no parameters, an empty definition and parameter text, and
            // schema dbo. The private constructor leaves them unset.
            _parameters = new ParameterCollection();
            _definition = string.Empty;
            _paramList = string.Empty;
            _schema = "dbo";
        }

        [XmlAttribute]
        public string Schema
        {
            get { return _schema; }
            set { _schema = value; }
        }

        [XmlIgnore]
        public ParameterCollection Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }

        [XmlIgnore]
        public string Definition
        {
            get { return _definition; }
            set { _definition = value; }
        }

        [XmlIgnore]
        public string ParamList
        {
            get { return _paramList; }
            set { _paramList = value; }
        }

        /// <summary>
        /// With an empty ParamList the stored definition is returned unchanged; otherwise a CREATE
        /// PROCEDURE header is built around it.
        /// </summary>
        [XmlIgnore]
        public string FullDefinition
        {
            get
            {
                string strSql = _definition;
                // Example: Name p, ParamList "IN a INT" and Definition "BEGIN END" give CREATE
                // PROCEDURE p(IN a INT) BEGIN END.
                if (ParamList != string.Empty)
                    strSql = "CREATE PROCEDURE " + Name + "(" + ParamList + ") " + Definition;
                return strSql;
            }
        }

        /// <summary>
        /// With bNotExistInMaster a drop is produced; otherwise New creates and Modified alters.
        /// </summary>
        public string SQLScript(ScriptMode mode, bool bNotExistInMaster)
        {
            // The drop check comes first, so it wins over Compared.
            if (bNotExistInMaster)
                return SQLDrop(mode);
            // Any Compared state other than New or Modified gives an empty script.
            switch (_compared)
            {
                case ComparedEnum.New:
                    return SQLCreate(mode);
                case ComparedEnum.Modified:
                    return SQLAlter(mode);
            }
            return string.Empty;
        }

        /// <summary>
        /// Cross-engine bodies cannot be translated: those modes give a stub with an empty body,
        /// or nothing when SchemaEmptyBodyStoredProcedures is set. The cross pairs with Oracle give
        /// nothing, as Function's do.
        /// </summary>
        public string SQLCreate(ScriptMode mode)
        {
            // Same-engine pairs are written before the setting is read, so
            // SchemaEmptyBodyStoredProcedures never suppresses them.
            switch (mode)
            {
                case ScriptMode.MSSQL2MSSQL: return SQLCreateMSSQL2MSSQL();
                case ScriptMode.MYSQL2MYSQL: return SQLCreateMYSQL2MYSQL();
                case ScriptMode.ORACLE2ORACLE: return SQLCreateORACLE2ORACLE();
            }
            if (CommonSettings.Default.SchemaEmptyBodyStoredProcedures)
                return string.Empty;
            switch (mode)
            {
                case ScriptMode.MSSQL2MYSQL: return SQLCreateMSSQL2MYSQL();
                case ScriptMode.MYSQL2MSSQL: return SQLCreateMYSQL2MSSQL();
                case ScriptMode.MSSQL2ORACLE: return SQLCreateMSSQL2ORACLE();
                case ScriptMode.MYSQL2ORACLE: return SQLCreateMYSQL2ORACLE();
                case ScriptMode.ORACLE2MSSQL: return SQLCreateORACLE2MSSQL();
                case ScriptMode.ORACLE2MYSQL: return SQLCreateORACLE2MYSQL();
            }
            return string.Empty;
        }

        /// <summary>
        /// An alter is a drop followed by a create; on Oracle CREATE OR REPLACE alone.
        /// </summary>
        public string SQLAlter(ScriptMode mode)
        {
            // CREATE OR REPLACE replaces in place, so no drop is written for ORACLE2ORACLE.
            if (mode == ScriptMode.ORACLE2ORACLE)
                return SQLCreateORACLE2ORACLE();
            string create = SQLCreate(mode);
            // When create is empty, as for the cross pairs with Oracle or with the setting on, the
            // drop is left out too, so the target procedure stays in place.
            return create == string.Empty ? string.Empty : SQLDrop(mode) + create;
        }

        public string SQLDrop(ScriptMode mode)
        {
            switch (mode)
            {
                case ScriptMode.MSSQL2MSSQL: return SQLDropMSSQL2MSSQL();
                case ScriptMode.MSSQL2MYSQL: return SQLDropMSSQL2MYSQL();
                case ScriptMode.MYSQL2MSSQL: return SQLDropMYSQL2MSSQL();
                case ScriptMode.MYSQL2MYSQL: return SQLDropMYSQL2MYSQL();
                case ScriptMode.MSSQL2ORACLE: return SQLDropMSSQL2ORACLE();
                case ScriptMode.MYSQL2ORACLE: return SQLDropMYSQL2ORACLE();
                case ScriptMode.ORACLE2MSSQL: return SQLDropORACLE2MSSQL();
                case ScriptMode.ORACLE2MYSQL: return SQLDropORACLE2MYSQL();
                case ScriptMode.ORACLE2ORACLE: return SQLDropORACLE2ORACLE();
            }
            return string.Empty;
        }

        public string SQLCreateMSSQL2MSSQL()
        {
            // The stored definition already holds the complete CREATE statement.
            return _definition;
        }

        public string SQLCreateMSSQL2MYSQL()
        {
            // The MySQL stub takes no parameters and has an empty begin end body, with no RTF
            // codes added.
            return "CREATE PROCEDURE `" + Name + "` () begin end;";
        }

        public string SQLCreateMYSQL2MSSQL()
        {
            // The SQL Server stub goes to schema dbo and returns at once.
            return "CREATE PROCEDURE [dbo].[" + Name + "] AS BEGIN RETURN END;";
        }

        public string SQLCreateMYSQL2MYSQL()
        {
            // \par is the RTF line break after the header, and the body's \n line ends become
            // Environment.NewLine.
            string strSql = "CREATE PROCEDURE `" + Name + "`(" + ParamList + ")\\par " + Definition.Replace("\n", Environment.NewLine);
            return strSql + ";";
        }

        public string SQLCreateMSSQL2ORACLE()
        {
            return string.Empty;
        }

        public string SQLCreateMYSQL2ORACLE()
        {
            return string.Empty;
        }

        public string SQLCreateORACLE2MSSQL()
        {
            return string.Empty;
        }

        public string SQLCreateORACLE2MYSQL()
        {
            return string.Empty;
        }

        public string SQLCreateORACLE2ORACLE()
        {
            // The prefix ends before the object keyword, so Definition must begin at PROCEDURE for
            // the result to read as CREATE OR REPLACE PROCEDURE.
            return @"\cf3CREATE OR REPLACE  \cf0 " + Definition + @"\par";
        }

        /// <summary>
        /// The per-pair alter methods all route through SQLAlter, so they follow its
        /// drop-then-create rule.
        /// </summary>
        public string SQLAlterMSSQL2MSSQL() { return SQLAlter(ScriptMode.MSSQL2MSSQL); }
        public string SQLAlterMSSQL2MYSQL() { return SQLAlter(ScriptMode.MSSQL2MYSQL); }
        public string SQLAlterMYSQL2MSSQL() { return SQLAlter(ScriptMode.MYSQL2MSSQL); }
        public string SQLAlterMYSQL2MYSQL() { return SQLAlter(ScriptMode.MYSQL2MYSQL); }
        public string SQLAlterMSSQL2ORACLE() { return SQLAlter(ScriptMode.MSSQL2ORACLE); }
        public string SQLAlterMYSQL2ORACLE() { return SQLAlter(ScriptMode.MYSQL2ORACLE); }
        public string SQLAlterORACLE2MSSQL() { return SQLAlter(ScriptMode.ORACLE2MSSQL); }
        public string SQLAlterORACLE2MYSQL() { return SQLAlter(ScriptMode.ORACLE2MYSQL); }
        public string SQLAlterORACLE2ORACLE() { return SQLAlter(ScriptMode.ORACLE2ORACLE); }

        public string SQLDropMSSQL2MSSQL()
        {
            // Same-server drops use the procedure's own schema, while MYSQL2MSSQL below uses dbo,
            // matching its create stub.
            return @"\cf3 DROP PROCEDURE \cf0 [" + this.Schema + "].[" + Name + "];" + @"\par";
        }

        public string SQLDropMSSQL2MYSQL()
        {
            // Drops follow the target dialect, so MSSQL2MYSQL reuses the MySQL form and the pairs
            // into Oracle reuse the Oracle form.
            return SQLDropMYSQL2MYSQL();
        }

        public string SQLDropMYSQL2MSSQL()
        {
            return @"\cf3 DROP PROCEDURE \cf0 [dbo].[" + Name + "];" + @"\par";
        }

        public string SQLDropMYSQL2MYSQL()
        {
            return @"\cf3 DROP PROCEDURE \cf0 `" + Name + "`;" + @"\par";
        }

        public string SQLDropMSSQL2ORACLE() { return SQLDropORACLE2ORACLE(); }
        public string SQLDropMYSQL2ORACLE() { return SQLDropORACLE2ORACLE(); }
        /// <summary>
        /// ORACLE2MSSQL drops from dbo, like the MySQL-source form.
        /// </summary>
        public string SQLDropORACLE2MSSQL() { return SQLDropMYSQL2MSSQL(); }
        public string SQLDropORACLE2MYSQL() { return SQLDropMYSQL2MYSQL(); }

        public string SQLDropORACLE2ORACLE()
        {
            // Double quotes make Oracle match the name case-sensitively, so Name must carry the
            // stored case.
            return @"\cf3 DROP PROCEDURE\cf0 """ + Name + @"""\par";
        }

        [XmlAttribute]
        public bool Compare
        {
            get { return _compare; }
            set { _compare = value; }
        }
    }
}
