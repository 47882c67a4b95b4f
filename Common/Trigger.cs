/*
 * Models one database trigger and turns it into create, alter or drop script text, marked with RTF
 * colour and paragraph codes, for nine source-to-target server pairs. SQLScript chooses drop,
 * create or alter from the master-absence flag and the compared state. SQLCreate, SQLAlter or
 * SQLDrop then dispatches on ScriptMode to one method per pair, and cross-server pairs return
 * empty while the empty-body triggers setting is on. The scripts draw on one of three texts:
 * Definition, built from the write-only Description and Body; BodyDefinition, the text after the
 * AS keyword, cached on first read; or the raw _definition. Only Schema, TableName and Compare are
 * written as XML attributes.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace Common
{
    /// <summary>
    /// A trigger's script text comes from its description and body; scripts are built with RTF
    /// colour codes (\cf3 and \cf0) and \par line breaks.
    /// </summary>
    public class Trigger : SQLObject, ITrigger
    {
        /// <summary>
        /// Read only by the MSSQL-to-MSSQL drop, and so by that pair's alter. The cross-server
        /// scripts write dbo or no schema at all. It stays null after the private constructor until
        /// deserialization or the setter assigns it.
        /// </summary>
        protected string _schema;
        /// <summary>
        /// Stored and serialized only; no script in this class reads it.
        /// </summary>
        protected string _tableName;
        /// <summary>
        /// Scanned by GetBodyDefinition and placed raw after AS by the MYSQL-to-MYSQL create and
        /// the MYSQL-to-MSSQL alter. The constructors set it to empty.
        /// </summary>
        protected string _definition;
        /// <summary>
        /// Null means the body has not been derived yet. The BodyDefinition getter fills it on
        /// first read, and the setter overwrites it at any time.
        /// </summary>
        protected string _bodyDefinition;
        protected string _description;
        /// <summary>
        /// Unlike _description, a null here has no guard, because the Definition getter calls
        /// Replace on it directly in both branches.
        /// </summary>
        protected string _body;

        /// <summary>
        /// Defaults to true and is exposed as the Compare XML attribute.
        /// </summary>
        protected bool _compare = true;

        /// <summary>
        /// Parameterless constructor kept private so the type still has one for XML serialization
        /// while code must supply a name. Its text fields start empty, as in the named one.
        /// </summary>
        private Trigger()
        {
            _definition = string.Empty;
            _description = string.Empty;
            _body = string.Empty;
        }

        /// <summary>
        /// Starts in the New state, so SQLScript yields a create script unless the master-absence
        /// flag asks for a drop.
        /// </summary>
        public Trigger(string name)
            : this(name, ComparedEnum.New)
        {
        }

        /// <summary>
        /// Schema defaults to "dbo" and text fields to empty so Definition never hits a null in
        /// Replace.
        /// </summary>
        public Trigger(string name, ComparedEnum compared) : base(name, compared)
        {
            _schema = "dbo";
            _definition = string.Empty;
            _description = string.Empty;
            _body = string.Empty;
        }

        /// <summary>
        /// A deserialized trigger gets its schema only through this attribute, because the private
        /// constructor leaves _schema null.
        /// </summary>
        [XmlAttribute()]
        public string Schema
        {
            get { return _schema; }
            set { _schema = value; }
        }

        [XmlAttribute()]
        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        /// <summary>
        /// Write-only and excluded from XML. After deserialization both parts are empty, so
        /// Definition returns an empty string until Description and Body are set again.
        /// </summary>
        [XmlIgnore()]
        public string Description
        {
            set { _description = value; }
        }

        [XmlIgnore()]
        public string Body
        {
            set { _body = value; }
        }

        [XmlIgnore()]
        public string Definition
        {
            // Joins description then body, turning bare \n into the platform newline; an empty or
            // null description yields the body alone.
            get { 
                // Example: description "CREATE TRIGGER t\n" and body "AS SELECT 1\n" give both
                // lines, each ended with Environment.NewLine instead of the bare \n.
                if(string.IsNullOrEmpty(_description)){
                    return this._body.Replace("\n", Environment.NewLine); 
                } else {
                    return this._description.Replace("\n", Environment.NewLine) + this._body.Replace("\n", Environment.NewLine); 
                }
            }
        }

        [XmlIgnore()]
        public string BodyDefinition
        {
            get
            {
                // Computed lazily once from _definition; a value set explicitly is never
                // overwritten here.
                if (_bodyDefinition == null && _definition != null)
                {
                    GetBodyDefinition();
                }

                return _bodyDefinition;

            }
            set
            {                
                // Keywords are found in a lowercase copy, but the cut is made on the original so
                // the body keeps its case.
                string temp = value.ToLowerInvariant();
                int index;

                // The first "create" anywhere in the text counts, even inside an identifier. A
                // null value makes the ToLowerInvariant call above throw, so callers must pass
                // text.
                index = temp.IndexOf("create", 0);
                if (index > -1)
                {
                    // The search starts after the first letter of "create". "trigger" is matched
                    // as a plain substring, so a name such as mytrigger also counts.
                    index = temp.IndexOf("trigger", index + 1);
                    if (index > -1)
                    {
                        // Takes the first whole word "as" after "trigger"; for "CREATE TRIGGER t AS
                        // SELECT 1" the index lands on " SELECT 1".
                        Match asWord = Regex.Match(temp.Substring(index + 1), @"\bas\b");
                        // asWord.Index is relative to the substring that began at index + 1, so it
                        // is shifted back into positions of the whole text.
                        index = asWord.Success ? index + 1 + asWord.Index : -1;
                        if (index > -1)
                        {
                            // Steps past the two letters of "as", so the cut falls right after the
                            // keyword and the body keeps the whitespace that follows it.
                            index = index + 2;
                        }
                    }
                }

                // If any keyword is missing the index is -1 and the whole text is kept, only with
                // CRLF turned into RTF paragraph breaks.
                if (index > -1)
                {
                    this._bodyDefinition = value.Remove(0, index).Replace("\r\n", " \\par ");
                }
                else
                {
                    this._bodyDefinition = value.Replace("\r\n", " \\par ");
                }
            }
        }
        /// <summary>
        /// Scans _definition for "create", then "trigger", then "as"; same cut and CRLF rule as the
        /// setter.
        /// </summary>
        private void GetBodyDefinition()
        {
            // Called only from the BodyDefinition getter, which has already checked that
            // _definition is not null.
            string temp = this._definition.ToLowerInvariant();
            int index;
            
            index = temp.IndexOf("create", 0);
            if (index > -1)
            {
                index = temp.IndexOf("trigger", index + 1);
                if (index > -1)
                {
                    // The \b boundaries stop "as" inside a word from matching. In "create trigger
                    // trg_last on t for insert as", the "as" of trg_last is skipped and the final
                    // keyword is used. With no whole-word match the index becomes -1 and the full
                    // text is kept.
                    Match asWord = Regex.Match(temp.Substring(index + 1), @"\bas\b");
                    index = asWord.Success ? index + 1 + asWord.Index : -1;
                    if (index > -1)
                    {
                        index = index + 2;
                    }
                }
            }

            // Only CRLF pairs become \par; a lone LF or CR stays in the text.
            if (index > -1)
            {
                _bodyDefinition = _definition.Remove(0, index).Replace("\r\n", " \\par ");
            }
            else
            {
                _bodyDefinition = _definition.Replace("\r\n", " \\par ");
            }
        }

        #region ISQLScriptable Members

        /// <summary>
        /// A drop is scripted when the object is absent from the master side; otherwise only New
        /// and Modified produce text, and every other state returns empty.
        /// </summary>
        public string SQLScript(ScriptMode mode, bool bNotExistInMaster)
        {
            string ret = string.Empty;
            // The absence flag takes precedence over _compared, so a New or Modified trigger still
            // gets a drop when it is true.
            if (bNotExistInMaster)
            {
                ret = SQLDrop(mode);
            }
            else
            {
                switch (this._compared)
                {
                    case ComparedEnum.New:
                        ret = SQLCreate(mode);
                        break;
                    case ComparedEnum.Modified:
                        ret = SQLAlter(mode);
                        break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Every cross-server mode returns empty when the empty-body triggers setting is on;
        /// same-server modes ignore that setting.
        /// </summary>
        public string SQLCreate(ScriptMode mode)
        {
            string ret = string.Empty;
            switch (mode)
            {
                case ScriptMode.MSSQL2MSSQL:
                    ret = this.SQLCreateMSSQL2MSSQL();
                    break;
                case ScriptMode.MSSQL2MYSQL:
                    if (CommonSettings.Default.SchemaEmptybodyTriggers)
                        return "";
                    ret = this.SQLCreateMSSQL2MYSQL();
                    break;
                case ScriptMode.MYSQL2MSSQL:
                    if (CommonSettings.Default.SchemaEmptybodyTriggers)
                        return "";
                    ret = this.SQLCreateMYSQL2MSSQL();
                    break;
                case ScriptMode.MYSQL2MYSQL:
                    ret = this.SQLCreateMYSQL2MYSQL();
                    break;
                // For the four Oracle crossings the setting changes nothing, since their
                // converters already return empty. It only makes a difference for the MSSQL and
                // MYSQL crossings.
                case ScriptMode.MSSQL2ORACLE:
                    if (CommonSettings.Default.SchemaEmptybodyTriggers)
                        return "";
                    ret = this.SQLCreateMSSQL2ORACLE();
                    break;
                case ScriptMode.MYSQL2ORACLE:
                    if (CommonSettings.Default.SchemaEmptybodyTriggers)
                        return "";
                    ret = this.SQLCreateMYSQL2ORACLE();
                    break;
                case ScriptMode.ORACLE2MSSQL:
                    if (CommonSettings.Default.SchemaEmptybodyTriggers)
                        return "";
                    ret = this.SQLCreateORACLE2MSSQL();
                    break;
                case ScriptMode.ORACLE2MYSQL:
                    if (CommonSettings.Default.SchemaEmptybodyTriggers)
                        return "";
                    ret = this.SQLCreateORACLE2MYSQL();
                    break;
                case ScriptMode.ORACLE2ORACLE:
                    ret = this.SQLCreateORACLE2ORACLE();
                    break;
            }
            // A ScriptMode not named in the switch leaves the empty string.
            return ret;
        }

        /// <summary>
        /// Same setting gate as SQLCreate, applied to the alter scripts.
        /// </summary>
        public string SQLAlter(ScriptMode mode)
        {
            string ret = string.Empty;
            switch (mode)
            {
                case ScriptMode.MSSQL2MSSQL:
                    ret = this.SQLAlterMSSQL2MSSQL();
                    break;
                case ScriptMode.MSSQL2MYSQL:
                    if (CommonSettings.Default.SchemaEmptybodyTriggers)
                        return "";
                    ret = this.SQLAlterMSSQL2MYSQL();
                    break;
                case ScriptMode.MYSQL2MSSQL:
                    if (CommonSettings.Default.SchemaEmptybodyTriggers)
                        return "";
                    ret = this.SQLAlterMYSQL2MSSQL();
                    break;
                case ScriptMode.MYSQL2MYSQL:
                    ret = this.SQLAlterMYSQL2MYSQL();
                    break;
                case ScriptMode.MSSQL2ORACLE:
                    if (CommonSettings.Default.SchemaEmptybodyTriggers)
                        return "";
                    ret = this.SQLAlterMSSQL2ORACLE();
                    break;
                case ScriptMode.MYSQL2ORACLE:
                    if (CommonSettings.Default.SchemaEmptybodyTriggers)
                        return "";
                    ret = this.SQLAlterMYSQL2ORACLE();
                    break;
                case ScriptMode.ORACLE2MSSQL:
                    if (CommonSettings.Default.SchemaEmptybodyTriggers)
                        return "";
                    ret = this.SQLAlterORACLE2MSSQL();
                    break;
                case ScriptMode.ORACLE2MYSQL:
                    if (CommonSettings.Default.SchemaEmptybodyTriggers)
                        return "";
                    ret = this.SQLAlterORACLE2MYSQL();
                    break;
                case ScriptMode.ORACLE2ORACLE:
                    ret = this.SQLAlterORACLE2ORACLE();
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Same setting gate as SQLCreate, applied to the drop scripts.
        /// </summary>
        public string SQLDrop(ScriptMode mode)
        {
            string ret = string.Empty;
            switch (mode)
            {
                case ScriptMode.MSSQL2MSSQL:
                    ret = this.SQLDropMSSQL2MSSQL();
                    break;
                // With the setting off, MYSQL2MSSQL still yields a drop, while MSSQL2MYSQL yields
                // empty because that pair's drop method builds no text.
                case ScriptMode.MSSQL2MYSQL:
                    if (CommonSettings.Default.SchemaEmptybodyTriggers)
                        return "";
                    ret = this.SQLDropMSSQL2MYSQL();
                    break;
                case ScriptMode.MYSQL2MSSQL:
                    if (CommonSettings.Default.SchemaEmptybodyTriggers)
                        return "";
                    ret = this.SQLDropMYSQL2MSSQL();
                    break;
                case ScriptMode.MYSQL2MYSQL:
                    ret = this.SQLDropMYSQL2MYSQL();
                    break;
                case ScriptMode.MSSQL2ORACLE:
                    if (CommonSettings.Default.SchemaEmptybodyTriggers)
                        return "";
                    ret = this.SQLDropMSSQL2ORACLE();
                    break;
                case ScriptMode.MYSQL2ORACLE:
                    if (CommonSettings.Default.SchemaEmptybodyTriggers)
                        return "";
                    ret = this.SQLDropMYSQL2ORACLE();
                    break;
                case ScriptMode.ORACLE2MSSQL:
                    if (CommonSettings.Default.SchemaEmptybodyTriggers)
                        return "";
                    ret = this.SQLDropORACLE2MSSQL();
                    break;
                case ScriptMode.ORACLE2MYSQL:
                    if (CommonSettings.Default.SchemaEmptybodyTriggers)
                        return "";
                    ret = this.SQLDropORACLE2MYSQL();
                    break;
                case ScriptMode.ORACLE2ORACLE:
                    ret = this.SQLDropORACLE2ORACLE();
                    break;
            }
            return ret;
        }

        #region MSSQL -> MSSQL

        public string SQLCreateMSSQL2MSSQL()
        {
            // Returns Definition with platform newlines and no RTF \par conversion, unlike the
            // scripts built on BodyDefinition.
            return this.Definition;
        }

        #endregion

        #region MSSQL -> MYSQL

        public string SQLCreateMSSQL2MYSQL()
        {
            // Quotes the name in backticks as is and adds no RTF colour codes. A null
            // BodyDefinition concatenates as nothing, leaving an empty body after AS.
            return "CREATE OR REPLACE TRIGGER `" + _name + "` AS " + this.BodyDefinition + ";";
        }

        #endregion

        #region MYSQL -> MSSQL

        public string SQLCreateMYSQL2MSSQL()
        {
            // Always writes into the dbo schema, whatever _schema holds.
            return "CREATE TRIGGER [dbo].[" + _name + "] AS " + BodyDefinition + "; \\par \\par GO \\par";
        }
        #endregion

        #region MYSQL -> MYSQL

        public string SQLCreateMYSQL2MYSQL()
        {
            // Uses the raw _definition, not BodyDefinition, so the stored text follows AS
            // unchanged.
            return "\\par \\cf3 CREATE OR REPLACE \\cf0  \\cf3 TRIGGER \\cf0 `" + _name + "` \\cf3 AS \\cf0 " + this._definition + " \\par";
        }
        #endregion

        #region MSSQL -> ORACLE

        public string SQLCreateMSSQL2ORACLE()
        {
            return string.Empty;
        }
        #endregion

        #region MYSQL -> ORACLE

        public string SQLCreateMYSQL2ORACLE()
        {
            return string.Empty;
        }
        #endregion

        #region ORACLE -> MSSQL

        public string SQLCreateORACLE2MSSQL()
        {
            return string.Empty;
        }
        #endregion

        #region ORACLE -> MYSQL

        public string SQLCreateORACLE2MYSQL()
        {
            return string.Empty;
        }
        #endregion

        #region ORACLE -> ORACLE

        public string SQLCreateORACLE2ORACLE()
        {
            // Uses Definition (description plus body) rather than _definition or BodyDefinition,
            // and appends no trailing \par.
            return "\\cf3CREATE OR REPLACE TRIGGER \\cf0 " + this.Definition;
        }
        #endregion

        #region MSSQL -> MSSQL

        /// <summary>
        /// Drops then recreates, with a paragraph break between the two scripts.
        /// </summary>
        public string SQLAlterMSSQL2MSSQL()
        {
            // The drop must come first: its text ends with GO, so that batch finishes removing the
            // trigger before the create recreates it under the same name.
            string ret = this.SQLDropMSSQL2MSSQL() + " \\par ";
            ret += this.SQLCreateMSSQL2MSSQL();
            return ret;
        }
        #endregion

        #region MSSQL -> MYSQL

        public string SQLAlterMSSQL2MYSQL()
        {
            // CREATE OR REPLACE already overwrites an existing trigger, so alter reuses create.
            // SQLAlter has checked the setting before this is reached.
            return this.SQLCreateMSSQL2MYSQL();
        }
        #endregion

        #region MYSQL -> MSSQL

        public string SQLAlterMYSQL2MSSQL()
        {
            // Emits ALTER TRIGGER over the raw definition.
            return "\\par \\cf3 ALTER TRIGGER \\cf0 [dbo].[" + _name + "] \\cf3 AS \\cf0 " + this._definition + ";";
        }
        #endregion

        #region MYSQL -> MYSQL
        public string SQLAlterMYSQL2MYSQL()
        {
            // Alter and create produce identical text for this pair.
            return SQLCreateMYSQL2MYSQL();
        }

        #endregion

        #region MSSQL -> ORACLE

        public string SQLAlterMSSQL2ORACLE()
        {
            return string.Empty;
        }
        #endregion

        #region MYSQL -> ORACLE

        public string SQLAlterMYSQL2ORACLE()
        {
            return string.Empty;
        }
        #endregion

        #region ORACLE -> MSSQL

        public string SQLAlterORACLE2MSSQL()
        {
            return string.Empty;
        }
        #endregion

        #region ORACLE -> MYSQL

        public string SQLAlterORACLE2MYSQL()
        {
            return string.Empty;
        }
        #endregion

        #region ORACLE -> ORACLE

        public string SQLAlterORACLE2ORACLE()
        {
            // Alter and create produce identical text for this pair.
            return this.SQLCreateORACLE2ORACLE();
        }
        #endregion

        #region MSSQL -> MSSQL

        public string SQLDropMSSQL2MSSQL()
        {
            // Ends with GO so the drop runs as its own batch before any create that follows.
            return " \\cf3 DROP TRIGGER \\cf0 [" + this._schema 
                   + "].[" + _name + "];\\par GO \\par";
        }
        #endregion

        #region MSSQL -> MYSQL

        public string SQLDropMSSQL2MYSQL()
        {
            // No drop text exists for this pair, so SQLScript returns empty here for a trigger
            // missing on the master side.
            return string.Empty;
        }
        #endregion

        #region MYSQL -> MSSQL

        public string SQLDropMYSQL2MSSQL()
        {
            // Brackets the name with no schema, unlike the MSSQL-to-MSSQL drop.
            return "\\cf3 DROP TRIGGER \\cf0 [" + _name + "];\\par GO \\par";
        }
        #endregion

        #region MYSQL -> MYSQL

        public string SQLDropMYSQL2MYSQL()
        {
            // No GO separator; the statement ends with a semicolon and \par.
            return "\\cf3 DROP TRIGGER \\cf0 `" + _name + "`;\\par";
        }
        #endregion

        #region MSSQL -> ORACLE

        public string SQLDropMSSQL2ORACLE()
        {
            return string.Empty;
        }
        #endregion

        #region MYSQL -> ORACLE

        public string SQLDropMYSQL2ORACLE()
        {
            return string.Empty;
        }
        #endregion

        #region ORACLE -> MSSQL

        public string SQLDropORACLE2MSSQL()
        {
            return string.Empty;
        }
        #endregion

        #region ORACLE -> MYSQL

        public string SQLDropORACLE2MYSQL()
        {
            return string.Empty;
        }
        #endregion

        #region ORACLE -> ORACLE

        public string SQLDropORACLE2ORACLE()
        {
            // The name is written unquoted.
            return "\\cf3 DROP TRIGGER \\cf0 " + this._name + ";\\par";
        }
        #endregion

        #endregion

        #region IDbCompare Members
        /// <summary>
        /// Written as an XML attribute and true unless set otherwise; no script method in this
        /// class reads it.
        /// </summary>
        [XmlAttribute()]
        public bool Compare
        {
            get { return _compare; }
            set { _compare = value; }
        }

        #endregion
    }
}
