/*
 * Represents one database function and turns it into SQL script text for each source-to-target
 * engine pair named by ScriptMode. SQLScript picks drop, create or alter from its flag and the
 * comparison state held by the base class, and SQLCreate, SQLAlter and SQLDrop each route a mode
 * to one per-pair builder. Alter builders concatenate the matching drop and create output, except
 * the Oracle-to-Oracle one, which reuses its create-or-replace text. Most builders wrap keywords
 * in RTF color switches (\cf3 … \cf0) and end with \par, so their output carries RTF markup around
 * the SQL. Schema and Compare are marked as XML attributes and the script-related properties are
 * excluded from XML.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

using Common.Collections;

namespace Common
{
	/// <summary>
	/// Database function that can be scripted for the supported database pairs.
	/// </summary>
    public class Function : SQLObject, ISQLScriptable,IFunction,IDbCompare
    {
        #region Class Members
        /// <summary>
        /// Owner schema used by the MSSQL-target drop statements that read it; the public
        /// constructors set it to dbo.
        /// </summary>
        protected string             _schema;
        protected ParameterCollection _parameters;
        /// <summary>
        /// Stored function body text; the MSSQL-to-MSSQL create returns it unchanged, and other
        /// builders place it after a generated header.
        /// </summary>
        protected string             _definition;
        protected string _dataType;
        /// <summary>
        /// Parameter list text placed between the parentheses of generated headers; when it is
        /// empty, FullDefinition falls back to the bare definition.
        /// </summary>
        protected string _paramList;

        protected string _fullDefinition;
        /// <summary>
        /// The field initializer makes this true for every constructor, including the private one.
        /// </summary>
        protected bool _compare = true;
        #endregion Class Members

        #region Constructors

        /// <summary>
        /// Runs no initialization, so Schema, Definition and the other strings stay null and
        /// Parameters is null for an instance built this way.
        /// </summary>
        private Function()
        {
        }
        /// <summary>
        /// A function created by name alone is marked New, so SQLScript produces a create script
        /// for it unless the drop flag is passed.
        /// </summary>
        public Function(string name)
            : this(name, ComparedEnum.New)
        {
        }

        /// <summary>
        /// Starts every string as empty rather than null so the concatenations and the ParamList
        /// comparison behave predictably, and defaults the schema to dbo.
        /// </summary>
        public Function(string name, ComparedEnum compare) : base(name,compare)
        {
            _parameters = new ParameterCollection();
            _definition = string.Empty;
            _paramList = string.Empty;
            _dataType = string.Empty;
            _fullDefinition = string.Empty;
            _schema = "dbo";
        }

        #endregion Constructors

        #region Properties
        /// <summary>
        /// Written as an XML attribute, so it is kept in serialized output while the properties
        /// marked XmlIgnore are not.
        /// </summary>
        [XmlAttribute]
        public string Schema
        {
            get { return _schema; }
            set { _schema = value; }
        }
        /// <summary>
        /// Left out of XML serialization, as are the definition, parameter list and data type
        /// properties below.
        /// </summary>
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
        [XmlIgnore]
        public string DataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }
        
        [XmlIgnore]
        public string FullDefinition
        {
            // With ParamList empty the stored definition is returned as is; otherwise a header is
            // built, e.g. Name f, ParamList "a INT", DataType INT and Definition "RETURN a" give
            // CREATE FUNCTION f(a INT) RETURNS INT RETURN a.
            get
            {
                string strSql = _definition;
                if (ParamList != string.Empty)
                    strSql = "CREATE FUNCTION " + Name + "(" + ParamList + ") RETURNS " + DataType + " " + Definition;
                return strSql;
            }
        }
        #endregion Properties

        #region Public Methods

        /// <summary>
        /// bNotExistInMaster takes priority: when true the result is the drop script whatever the
        /// comparison state; otherwise New yields a create, Modified an alter, and any other state
        /// an empty string.
        /// </summary>
        public string SQLScript(ScriptMode mode, bool bNotExistInMaster)
        {
            string strSql=string.Empty;

            if (bNotExistInMaster)
            {
                strSql = SQLDrop(mode);
            }
            else
            {
                switch (_compared)
                {
                    case ComparedEnum.New:
                        strSql = SQLCreate(mode);
                        break;
                    case ComparedEnum.Modified:
                        strSql = SQLAlter(mode);
                        break;
                }
            }
            return strSql;
        }

        /// <summary>
        /// When CommonSettings.Default.SchemaEmptyBodyFunctions is set, each cross-engine mode
        /// returns an empty string before its builder runs, while the three same-engine modes
        /// ignore the setting; a mode not listed here yields an empty string.
        /// </summary>
        public string SQLCreate(ScriptMode mode)
        {
            string strSqlCmd = string.Empty;
            switch (mode)
            {
                case ScriptMode.MSSQL2MSSQL:
                    strSqlCmd = SQLCreateMSSQL2MSSQL();
                    break;
                case ScriptMode.MSSQL2MYSQL:
                    if (CommonSettings.Default.SchemaEmptyBodyFunctions)
                        return "";
                    strSqlCmd = SQLCreateMSSQL2MYSQL();
                    break;
                case ScriptMode.MYSQL2MSSQL:
                    if (CommonSettings.Default.SchemaEmptyBodyFunctions)
                        return "";
                    strSqlCmd = SQLCreateMYSQL2MSSQL();
                    break;
                case ScriptMode.MYSQL2MYSQL:
                    strSqlCmd = SQLCreateMYSQL2MYSQL();
                    break;
                case ScriptMode.MSSQL2ORACLE:
                    if (CommonSettings.Default.SchemaEmptyBodyFunctions)
                        return "";
                    strSqlCmd = SQLCreateMSSQL2ORACLE();
                    break;
                case ScriptMode.MYSQL2ORACLE:
                    if (CommonSettings.Default.SchemaEmptyBodyFunctions)
                        return "";
                    strSqlCmd = SQLCreateMYSQL2ORACLE();
                    break;
                case ScriptMode.ORACLE2MSSQL:
                    if (CommonSettings.Default.SchemaEmptyBodyFunctions)
                        return "";
                    strSqlCmd = SQLCreateORACLE2MSSQL();
                    break;
                case ScriptMode.ORACLE2MYSQL:
                    if (CommonSettings.Default.SchemaEmptyBodyFunctions)
                        return "";
                    strSqlCmd = SQLCreateORACLE2MYSQL();
                    break;
                case ScriptMode.ORACLE2ORACLE:
                    strSqlCmd = SQLCreateORACLE2ORACLE();
                    break;
            }
            return strSqlCmd;
        }

        /// <summary>
        /// Uses the same per-mode dispatch and the same SchemaEmptyBodyFunctions rule as SQLCreate,
        /// routing to the alter builders.
        /// </summary>
        public string SQLAlter(ScriptMode mode)
        {
            string strSqlCmd = string.Empty;
            switch (mode)
            {
                case ScriptMode.MSSQL2MSSQL:
                    strSqlCmd = SQLAlterMSSQL2MSSQL();
                    break;
                case ScriptMode.MSSQL2MYSQL:
                    if (CommonSettings.Default.SchemaEmptyBodyFunctions)
                        return "";
                    strSqlCmd = SQLAlterMSSQL2MYSQL();
                    break;
                case ScriptMode.MYSQL2MSSQL:
                    if (CommonSettings.Default.SchemaEmptyBodyFunctions)
                        return "";
                    strSqlCmd = SQLAlterMYSQL2MSSQL();
                    break;
                case ScriptMode.MYSQL2MYSQL:
                    strSqlCmd = SQLAlterMYSQL2MYSQL();
                    break;
                case ScriptMode.MSSQL2ORACLE:
                    if (CommonSettings.Default.SchemaEmptyBodyFunctions)
                        return "";
                    strSqlCmd = SQLAlterMSSQL2ORACLE();
                    break;
                case ScriptMode.MYSQL2ORACLE:
                    if (CommonSettings.Default.SchemaEmptyBodyFunctions)
                        return "";
                    strSqlCmd = SQLAlterMYSQL2ORACLE();
                    break;
                case ScriptMode.ORACLE2MSSQL:
                    if (CommonSettings.Default.SchemaEmptyBodyFunctions)
                        return "";
                    strSqlCmd = SQLAlterORACLE2MSSQL();
                    break;
                case ScriptMode.ORACLE2MYSQL:
                    if (CommonSettings.Default.SchemaEmptyBodyFunctions)
                        return "";
                    strSqlCmd = SQLAlterORACLE2MYSQL();
                    break;
                case ScriptMode.ORACLE2ORACLE:
                    strSqlCmd = SQLAlterORACLE2ORACLE();
                    break;
            }
            return strSqlCmd;
        }

        /// <summary>
        /// Uses the same per-mode dispatch and the same SchemaEmptyBodyFunctions rule as SQLCreate,
        /// routing to the drop builders.
        /// </summary>
        public string SQLDrop(ScriptMode mode)
        {
            string strSqlCmd = string.Empty;
            switch (mode)
            {
                case ScriptMode.MSSQL2MSSQL:
                    strSqlCmd = SQLDropMSSQL2MSSQL();
                    break;
                case ScriptMode.MSSQL2MYSQL:
                    if (CommonSettings.Default.SchemaEmptyBodyFunctions)
                        return "";
                    strSqlCmd = SQLDropMSSQL2MYSQL();
                    break;
                case ScriptMode.MYSQL2MSSQL:
                    if (CommonSettings.Default.SchemaEmptyBodyFunctions)
                        return "";
                    strSqlCmd = SQLDropMYSQL2MSSQL();
                    break;
                case ScriptMode.MYSQL2MYSQL:
                    strSqlCmd = SQLDropMYSQL2MYSQL();
                    break;
                case ScriptMode.MSSQL2ORACLE:
                    if (CommonSettings.Default.SchemaEmptyBodyFunctions)
                        return "";
                    strSqlCmd = SQLDropMSSQL2ORACLE();
                    break;
                case ScriptMode.MYSQL2ORACLE:
                    if (CommonSettings.Default.SchemaEmptyBodyFunctions)
                        return "";
                    strSqlCmd = SQLDropMYSQL2ORACLE();
                    break;
                case ScriptMode.ORACLE2MSSQL:
                    if (CommonSettings.Default.SchemaEmptyBodyFunctions)
                        return "";
                    strSqlCmd = SQLDropORACLE2MSSQL();
                    break;
                case ScriptMode.ORACLE2MYSQL:
                    if (CommonSettings.Default.SchemaEmptyBodyFunctions)
                        return "";
                    strSqlCmd = SQLDropORACLE2MYSQL();
                    break;
                case ScriptMode.ORACLE2ORACLE:
                    strSqlCmd = SQLDropORACLE2ORACLE();
                    break;
            }
            return strSqlCmd;
        }

        /// <summary>
        /// Returns the stored definition without RTF markup or a generated header, so the result is
        /// a create statement only if Definition already holds one.
        /// </summary>
        public string SQLCreateMSSQL2MSSQL()
        {
            string strSql = _definition;
            return strSql;
        }

        public string SQLCreateMSSQL2MYSQL()
        {
            // Builds a stub with no parameters and an empty body, keeping only name and return
            // type: Name f and DataType INT give CREATE FUNCTION `f` () returns INT  begin end;
            string strSql = "CREATE FUNCTION `" + Name + "` () returns " + DataType + "  begin end;";
            return strSql;
        }

        public string SQLCreateMYSQL2MSSQL()
        {
            // Same empty-body stub for an MSSQL target, always placed under the dbo schema rather
            // than Schema.
            string strSql = "CREATE FUNCTION [dbo].[" + Name + "] () RETURNS " + DataType + " AS BEGIN END;";
            return strSql;
        }

        public string SQLCreateMYSQL2MYSQL()
        {
            // The escaped backslash puts a literal \par between header and body, and each line
            // feed in the definition becomes Environment.NewLine before the closing semicolon is
            // appended.
            string strSql = "CREATE FUNCTION `" + Name + "`(" + ParamList + ") RETURNS " + DataType + "\\par " + Definition.Replace("\n", Environment.NewLine);
            return strSql+";";
        }


        /// <summary>
        /// The Oracle cross-engine creates return empty text, so those modes script nothing for a
        /// new function.
        /// </summary>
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
            // Prefixes the stored definition with CREATE OR REPLACE in RTF color markup, which
            // lets the Oracle alter reuse this text without a preceding drop.
            string strSql = @"\cf3CREATE OR REPLACE  \cf0 " + Definition + @"\par";
            return strSql;
        }

        public string SQLAlterMSSQL2MSSQL()
        {
            // An alter is the drop of the same pair followed by its create; here that is the RTF
            // drop line followed by the raw definition.
            string strSql = SQLDropMSSQL2MSSQL();
            strSql += SQLCreateMSSQL2MSSQL();
            return strSql;
        }

        public string SQLAlterMSSQL2MYSQL()
        {
            string strSql = SQLDropMSSQL2MYSQL();
            strSql += SQLCreateMSSQL2MYSQL();
            return strSql;
        }

        public string SQLAlterMYSQL2MSSQL()
        {
            string strSql = SQLDropMYSQL2MSSQL();
            strSql += SQLCreateMYSQL2MSSQL();
            return strSql;
        }

        public string SQLAlterMYSQL2MYSQL()
        {
            string strSql = SQLDropMYSQL2MYSQL();
            strSql += SQLCreateMYSQL2MYSQL();
            return strSql;
        }

        /// <summary>
        /// The Oracle cross-engine alters return empty text, like their create builders.
        /// </summary>
        public string SQLAlterMSSQL2ORACLE()
        {
            return string.Empty;
        }

        public string SQLAlterMYSQL2ORACLE()
        {
            return string.Empty;
        }

        public string SQLAlterORACLE2MSSQL()
        {
            return string.Empty;
        }

        public string SQLAlterORACLE2MYSQL()
        {
            return string.Empty;
        }

        /// <summary>
        /// CREATE OR REPLACE already overwrites the existing function, so no drop is prepended.
        /// </summary>
        public string SQLAlterORACLE2ORACLE()
        {
            return SQLCreateORACLE2ORACLE();
        }

        public string SQLDropMSSQL2MSSQL()
        {
            // Brackets schema and name; with the default schema and Name f this yields \cf3 DROP
            // FUNCTION \cf0 [dbo].[f];\par
            string strSql = @"\cf3 DROP FUNCTION \cf0 [" + this.Schema + "].[" + Name + "];" + @"\par";
            return strSql;
        }

        public string SQLDropMSSQL2MYSQL()
        {
            // MySQL targets quote the name in backticks and include no schema.
            string strSql = @"\cf3 DROP FUNCTION \cf0 `" + Name + "`;" + @"\par";
            return strSql;
        }

        public string SQLDropMYSQL2MSSQL()
        {
            // Reads the object's Schema, unlike the Oracle-to-MSSQL drop, which fixes dbo.
            string strSql = @"\cf3 DROP FUNCTION \cf0 [" + this.Schema + "].[" + Name + "];" + @"\par";
            return strSql;
        }

        public string SQLDropMYSQL2MYSQL()
        {
            string strSql = @"\cf3 DROP FUNCTION \cf0 `" + Name + "`;" + @"\par";
            return strSql;
        }

        public string SQLDropMSSQL2ORACLE()
        {
            // Both drops into Oracle reuse the Oracle form, which double-quotes the name and ends
            // without a semicolon.
            return SQLDropORACLE2ORACLE();
        }

        public string SQLDropMYSQL2ORACLE()
        {
            return SQLDropORACLE2ORACLE();
        }

        public string SQLDropORACLE2MSSQL()
        {
            // Uses the fixed dbo schema rather than reading Schema.
            string strSql = @"\cf3 DROP FUNCTION \cf0 [dbo].[" + Name + "];" + @"\par";
            return strSql;
        }

        public string SQLDropORACLE2MYSQL()
        {
            // Shares the backtick MySQL drop form.
            return SQLDropMYSQL2MYSQL();
        }

        public string SQLDropORACLE2ORACLE()
        {
            // The doubled quotes in the verbatim strings put double quotes around the name: Name F
            // yields \cf3 DROP FUNCTION\cf0 "F"\par
            string strSql = @"\cf3 DROP FUNCTION\cf0 """ + Name + @"""\par";
            return strSql;
        }

        #endregion Public Methods

        #region IDbCompare

        /// <summary>
        /// Exposes the _compare flag as an XML attribute as one of the IDbCompare members; it reads
        /// true unless set otherwise.
        /// </summary>
        [XmlAttribute]
        public bool Compare
        {
            get { return _compare; }
            set { _compare = value; }
        }
        #endregion IDbCompare
    }
}
