/*
 * Holds one routine parameter's type metadata as strings and renders it as a declaration fragment
 * for a chosen source-to-target database pairing. SQLScript dispatches on the ScriptMode to one
 * method per pairing. Each method builds the text from Name, DataType and, in the same-engine SQL
 * Server case, the length or precision fields set beforehand through the properties. Most
 * fragments embed RTF colour control words around the AS keyword, so the output is RTF text rather
 * than plain SQL. Three of the renderers translate types by lowercase string matching on DataType,
 * so that property must be set before scripting in those modes.
 */
using System;

namespace Common
{
    public partial class Parameter : SQLObject, IParameter
    {
        /// <summary>
        /// Every metadata value, including lengths, precisions and scales, is kept as text and
        /// later concatenated into the script verbatim, with no numeric parsing or validation.
        /// </summary>
        protected string _dataType;
        protected string _userDefinedTypeName;
        protected string _characterMaximumLength;
        protected string _numericPrecision;
        protected string _numericScale;
        protected string _dateTimePrecision;
        protected string _parameterMode;
        protected string _isResult;
        protected string _asLocator;

        /// <summary>
        /// Defaults the comparison state to New, as IndexKey's single-argument constructor does.
        /// </summary>
        public Parameter(string name) : this(name, ComparedEnum.New)
        {
        }
        public Parameter(string name, ComparedEnum compare) : base(name, compare)
        {
        }

        #region IParameter Membres

        public string DataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }

        public string UserDefinedTypeName
        {
            get { return _userDefinedTypeName; }
            set { _userDefinedTypeName = value; }
        }

        public string CharacterMaximumLength
        {
            get { return _characterMaximumLength; }
            set { _characterMaximumLength = value; }
        }

        public string NumericPrecision
        {
            get { return _numericPrecision; }
            set { _numericPrecision = value; }
        }

        public string NumericScale
        {
            get { return _numericScale; }
            set { _numericScale = value; }
        }

        public string DateTimePrecision
        {
            get { return _dateTimePrecision; }
            set { _dateTimePrecision = value; }
        }

        public string ParameterMode
        {
            get { return _parameterMode; }
            set { _parameterMode = value; }
        }

        public string IsResult
        {
            get { return _isResult; }
            set { _isResult = value; }
        }

        public string AsLocator
        {
            get { return _asLocator; }
            set { _asLocator = value; }
        }

        /// <summary>
        /// Returns an empty string for any mode outside the nine cases listed.
        /// </summary>
        public string SQLScript(ScriptMode mode)
        {
            string sqlScript = string.Empty;
            switch (mode)
            {
                case ScriptMode.MSSQL2MSSQL:
                    sqlScript = this.SQLScriptMSSQL2MSSQL();
                    break;
                case ScriptMode.MSSQL2MYSQL:
                    sqlScript = this.SQLScriptMSSQL2MYSQL();
                    break;
                case ScriptMode.MYSQL2MSSQL:
                    sqlScript = this.SQLScriptMYSQL2MSSQL();
                    break;
                case ScriptMode.MYSQL2MYSQL:
                    sqlScript = this.SQLScriptMYSQL2MYSQL();
                    break;
                case ScriptMode.MSSQL2ORACLE:
                    sqlScript = this.SQLScriptMSSQL2ORACLE();
                    break;
                case ScriptMode.MYSQL2ORACLE:
                    sqlScript = this.SQLScriptMYSQL2ORACLE();
                    break;
                case ScriptMode.ORACLE2MSSQL:
                    sqlScript = this.SQLScriptORACLE2MSSQL();
                    break;
                case ScriptMode.ORACLE2MYSQL:
                    sqlScript = this.SQLScriptORACLE2MYSQL();
                    break;
                case ScriptMode.ORACLE2ORACLE:
                    sqlScript = this.SQLScriptORACLE2ORACLE();
                    break;
            }
            return sqlScript;
        }

        public string SQLScriptMSSQL2MSSQL()
        {
            // \cf3 and \cf0 are RTF control words that switch the text colour to entry 3 of the
            // colour table and back to the default, so only AS is highlighted.
            string script = this.Name + " " + @"\cf3 AS \cf0 ";
            // A user-defined type name replaces the base type in the output, but the suffix below
            // is still chosen from DataType; for example, a user type over nvarchar with length 50
            // gives "MyType(50)".
            if (this.UserDefinedTypeName != null)
            {
                script += this.UserDefinedTypeName;
            }
            else
            {
                script += this.DataType;
            }

            // ToLower makes the match case-insensitive, and DataType must be non-null here or the
            // call throws NullReferenceException. Types not listed, such as int, get no
            // parenthesised suffix.
            switch (this.DataType.ToLower())
            {
                case "nvarchar":
                case "varchar":
                case "char":
                    script = script + "(" + this.CharacterMaximumLength + ")";
                    break;
                case "decimal":
                case "money":
                case "float":
                    // Worked example: Name "@amt", DataType "decimal", precision "18" and scale
                    // "2" yield "@amt \cf3 AS \cf0 decimal(18, 2)"; with a null scale the result
                    // is "decimal(18)".
                    script = script + "(" + this.NumericPrecision;
                    if (this.NumericScale != null)
                    {
                        script = script + ", " + this.NumericScale;
                    }
                    script = script + ")";
                    break;
            }
            return script;
        }

        public string SQLScriptMSSQL2MYSQL()
        {
            // Unlike the same-engine case, UserDefinedTypeName is ignored and no length or
            // precision is appended; only the base type name is mapped.
            string script = this.Name + " " + @"\cf3 AS \cf0 ";
            // A DataType not listed, such as "date", appends nothing, so the fragment ends right
            // after the AS marker.
            switch (this.DataType.ToLower())
            {
                case "bigint":
                    script += "bigint";
                    break;
                case "binary":
                case "image":
                case "sql_variant":
                    script += "mediumblob";
                    break;
                case "bit":
                    script += "tinyint(1)";
                    break;
                case "char":
                case "nchar":
                    script += "char";
                    break;
                case "datetime":
                case "smalldatetime":
                    script += "datetime";
                    break;
                case "decimal":
                case "money":
                case "numeric":
                case "smallmoney":
                    script += "decimal";
                    break;
                case "float":
                case "real":
                    script += "float";
                    break;
                case "int":
                    script += "int";
                    break;
                case "ntext":
                    script += "mediumtext";
                    break;
                case "nvarchar":
                case "varchar":
                    script += "varchar";
                    break;
                case "smallint":
                    script += "smallint";
                    break;
                case "text":
                    script += "text";
                    break;
                case "timestamp":
                    script += "timestamp";
                    break;
                case "tinyint":
                    script += "tinyint";
                    break;
                case "varbinary":
                case "uniqueidentifier":
                    script += "varbinary";
                    break;
                case "xml":
                    script += "text";
                    break;
            }
            return script;
        }

        public string SQLScriptMYSQL2MSSQL()
        {
            string script = this.Name + " " + @"\cf3 AS \cf0 ";
            // As in the reverse mapping, only the type name is translated, and unlisted names such
            // as "datetime" or "bigint" append nothing after the marker.
            switch (this.DataType.ToLower())
            {
                case "tinyint":
                    script += "tinyint";
                    break;
                case "smallint":
                    script += "smallint";
                    break;
                case "mediumint":
                case "int":
                case "integer":
                case "year":
                    script += "int";
                    break;
                case "char":
                    script += "char";
                    break;
                case "varchar":
                case "binary":
                case "varbinary":
                case "enum":
                case "set":
                    script += "varchar";
                    break;
                case "text":
                case "tinytext":
                case "mediumtext":
                    script += "text";
                    break;
                // Every blob size maps to binary with no length, so "longblob" yields "... \cf3 AS
                // \cf0 binary".
                case "blob":
                case "mediumblob":
                case "longblob":
                case "tinyblob":
                    script += "binary";
                    break;
                case "real":
                    script += "real";
                    break;
                // double maps to real, the same target as real itself, so both source types
                // produce identical output.
                case "double":
                    script += "real";
                    break;
                case "float":
                    script += "float";
                    break;
                case "decimal":
                    script += "decimal";
                    break;
                case "numeric":
                    script += "numeric";
                    break;
            }
            return script;
        }

        public string SQLScriptMYSQL2MYSQL()
        {
            // DataType is copied unchanged, with no lowercasing and no length. The added separator
            // leaves two spaces between the marker and the type, for example "@id \cf3 AS \cf0
            // int".
            string script = this.Name + " " + @"\cf3 AS \cf0 ";
            script = script + " " + this.DataType;
            return script;
        }

        /// <summary>
        /// Unlike the other renderers here, no RTF markup or AS keyword is emitted, so a parameter
        /// "p_id" of type "NUMBER" gives "p_id NUMBER".
        /// </summary>
        public string SQLScriptORACLE2ORACLE()
        {
            // The type is copied unchanged between Oracle databases, as between MySQL ones.
            return this.Name + " " + this.DataType;
        }

        #endregion
    }
}
