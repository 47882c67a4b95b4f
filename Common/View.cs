/*
 * Models one database view and turns it into create, alter or drop script text with RTF colour and
 * paragraph codes for nine source-to-target server pairs. SQLScript picks drop, create or alter
 * from the master-absence flag and the compared state. SQLCreate, SQLAlter and SQLDrop then
 * dispatch on ScriptMode to one method per pair, returning empty for cross-server pairs while the
 * empty-body views setting is on. The scripts use either the raw Definition or BodyDefinition, the
 * part after the AS keyword, which is derived once from Definition and then cached. Only Schema
 * and Compare are written as XML attributes; Definition, CheckOption and IsUpdatable are excluded
 * from serialization.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace Common
{
    /// <summary>
    /// A view with its definition text; scripts are built with RTF colour codes (\cf3 and \cf0) and
    /// \par line breaks.
    /// </summary>
    public class View : SQLObject, IView
    {
        /// <summary>
        /// Read by the MSSQL-to-MSSQL alter and drop. The MYSQL-to-MSSQL scripts write dbo instead,
        /// and the private constructor leaves this null.
        /// </summary>
        protected string _schema;
        /// <summary>
        /// Set directly through Definition. It is the source both for the raw scripts and for the
        /// derived BodyDefinition.
        /// </summary>
        protected string _definition;
        /// <summary>
        /// Null until the getter derives it. Changing Definition does not clear this cache, so
        /// assign Definition before the first BodyDefinition read, or set BodyDefinition as well.
        /// </summary>
        protected string _bodyDefinition;
        /// <summary>
        /// Plain strings excluded from XML; no script method in this class reads CheckOption or
        /// IsUpdatable.
        /// </summary>
        protected string _checkOption;
        protected string _isUpdatable;

        /// <summary>
        /// Defaults to true and is exposed as the Compare XML attribute.
        /// </summary>
        protected bool _compare = true;

        /// <summary>
        /// Private parameterless constructor for XML serialization only.
        /// </summary>
        private View()
        {
        }

        /// <summary>
        /// Starts in the New state, so SQLScript yields a create script unless the master-absence
        /// flag asks for a drop.
        /// </summary>
        public View(string name)
            : this(name, ComparedEnum.New)
        {
        }

        /// <summary>
        /// Schema defaults to "dbo"; CheckOption and IsUpdatable stay null until set.
        /// </summary>
        public View(string name, ComparedEnum compared) : base(name, compared)
        {
            _schema = "dbo";
            _definition = string.Empty;
        }

        [XmlAttribute()]
        public string Schema
        {
            get { return _schema; }
            set { _schema = value; }
        }
        
        [XmlIgnore()]
        public string Definition
        {
            // Returned and stored unchanged. BodyDefinition works from this same text but keeps
            // its own cached copy.
            get { return _definition; }
            set { _definition = value; }
        }
        
        [XmlIgnore()]
        public string BodyDefinition
        {
            get
            {
                // Computed lazily once from _definition; a value set explicitly is never
                // recomputed.
                if (_bodyDefinition == null && _definition != null)
                {
                    // When _definition is null, as after the private constructor, this call is
                    // skipped and null is returned.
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

                // The first "create" anywhere counts. A null value throws at ToLowerInvariant
                // above, so callers must pass text.
                index = temp.IndexOf("create", 0);
                if (index > -1)
                {
                    // "view" is matched as a plain substring after "create". For "CREATE OR
                    // REPLACE VIEW v AS ..." the search passes over OR REPLACE and lands on VIEW.
                    index = temp.IndexOf("view", index + 1);
                    if (index > -1)
                    {
                        // Takes the first whole word "as" after "view"; for "create view v as
                        // select 1" the body becomes " select 1".
                        Match asWord = Regex.Match(temp.Substring(index + 1), @"\bas\b");
                        // asWord.Index counts from index + 1, so it is shifted back into positions
                        // of the whole text. A failed match makes the index -1.
                        index = asWord.Success ? index + 1 + asWord.Index : -1;
                        if (index > -1)
                        {
                            // Steps past the two letters of "as", so the cut falls right after the
                            // keyword.
                            index = index + 2;
                        }
                    }
                }

                // Without all three keywords the full text is kept, only with CRLF changed to RTF
                // paragraph breaks.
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
        private void GetBodyDefinition()
        {
            // Called only from the BodyDefinition getter, which has already checked that
            // _definition is not null.
            string temp = this._definition.ToLowerInvariant();
            int index;
            
            index = temp.IndexOf("create", 0);
            if (index > -1)
            {
                index = temp.IndexOf("view", index + 1);
                if (index > -1)
                {
                    // Whole-word matching skips "as" inside names. In "create view v_alias as
                    // select 1", the "as" of v_alias is passed over and the body becomes " select
                    // 1".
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


        [XmlIgnore()]
        public string CheckOption
        {
            get { return _checkOption; }
            set { _checkOption = value; }
        }

        [XmlIgnore()]
        public string IsUpdatable
        {
            get { return _isUpdatable; }
            set { _isUpdatable = value; }
        }

        #region ISQLScriptable Members

        /// <summary>
        /// A drop is scripted when the object is absent from the master side; otherwise only New
        /// and Modified produce text.
        /// </summary>
        public string SQLScript(ScriptMode mode, bool bNotExistInMaster)
        {
            string ret = string.Empty;
            // The absence flag takes precedence over _compared, so a New or Modified view still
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
        /// Every cross-server mode returns empty when the empty-body views setting is on;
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
                    if (CommonSettings.Default.SchemaEmptyBodyViews)
                        return "";
                    ret = this.SQLCreateMSSQL2MYSQL();
                    break;
                case ScriptMode.MYSQL2MSSQL:
                    if (CommonSettings.Default.SchemaEmptyBodyViews)
                        return "";
                    ret = this.SQLCreateMYSQL2MSSQL();
                    break;
                case ScriptMode.MYSQL2MYSQL:
                    ret = this.SQLCreateMYSQL2MYSQL();
                    break;
                // The four Oracle crossings already return empty from their converters, so for
                // them the setting changes nothing.
                case ScriptMode.MSSQL2ORACLE:
                    if (CommonSettings.Default.SchemaEmptyBodyViews)
                        return "";
                    ret = this.SQLCreateMSSQL2ORACLE();
                    break;
                case ScriptMode.MYSQL2ORACLE:
                    if (CommonSettings.Default.SchemaEmptyBodyViews)
                        return "";
                    ret = this.SQLCreateMYSQL2ORACLE();
                    break;
                case ScriptMode.ORACLE2MSSQL:
                    if (CommonSettings.Default.SchemaEmptyBodyViews)
                        return "";
                    ret = this.SQLCreateORACLE2MSSQL();
                    break;
                case ScriptMode.ORACLE2MYSQL:
                    if (CommonSettings.Default.SchemaEmptyBodyViews)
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
                    if (CommonSettings.Default.SchemaEmptyBodyViews)
                        return "";
                    ret = this.SQLAlterMSSQL2MYSQL();
                    break;
                case ScriptMode.MYSQL2MSSQL:
                    if (CommonSettings.Default.SchemaEmptyBodyViews)
                        return "";
                    ret = this.SQLAlterMYSQL2MSSQL();
                    break;
                case ScriptMode.MYSQL2MYSQL:
                    ret = this.SQLAlterMYSQL2MYSQL();
                    break;
                case ScriptMode.MSSQL2ORACLE:
                    if (CommonSettings.Default.SchemaEmptyBodyViews)
                        return "";
                    ret = this.SQLAlterMSSQL2ORACLE();
                    break;
                case ScriptMode.MYSQL2ORACLE:
                    if (CommonSettings.Default.SchemaEmptyBodyViews)
                        return "";
                    ret = this.SQLAlterMYSQL2ORACLE();
                    break;
                case ScriptMode.ORACLE2MSSQL:
                    if (CommonSettings.Default.SchemaEmptyBodyViews)
                        return "";
                    ret = this.SQLAlterORACLE2MSSQL();
                    break;
                case ScriptMode.ORACLE2MYSQL:
                    if (CommonSettings.Default.SchemaEmptyBodyViews)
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
                // Unlike the trigger case, both MSSQL2MYSQL and MYSQL2MSSQL have view drop text,
                // so here the setting suppresses real output.
                case ScriptMode.MSSQL2MYSQL:
                    if (CommonSettings.Default.SchemaEmptyBodyViews)
                        return "";
                    ret = this.SQLDropMSSQL2MYSQL();
                    break;
                case ScriptMode.MYSQL2MSSQL:
                    if (CommonSettings.Default.SchemaEmptyBodyViews)
                        return "";
                    ret = this.SQLDropMYSQL2MSSQL();
                    break;
                case ScriptMode.MYSQL2MYSQL:
                    ret = this.SQLDropMYSQL2MYSQL();
                    break;
                case ScriptMode.MSSQL2ORACLE:
                    if (CommonSettings.Default.SchemaEmptyBodyViews)
                        return "";
                    ret = this.SQLDropMSSQL2ORACLE();
                    break;
                case ScriptMode.MYSQL2ORACLE:
                    if (CommonSettings.Default.SchemaEmptyBodyViews)
                        return "";
                    ret = this.SQLDropMYSQL2ORACLE();
                    break;
                case ScriptMode.ORACLE2MSSQL:
                    if (CommonSettings.Default.SchemaEmptyBodyViews)
                        return "";
                    ret = this.SQLDropORACLE2MSSQL();
                    break;
                case ScriptMode.ORACLE2MYSQL:
                    if (CommonSettings.Default.SchemaEmptyBodyViews)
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
            // Returns the stored definition as is, with no RTF conversion.
            return this._definition;
        }

        #endregion

        #region MSSQL -> MYSQL

        public string SQLCreateMSSQL2MYSQL()
        {
            // The body after AS comes from BodyDefinition, so any source CREATE header is removed
            // first.
            return "CREATE OR REPLACE VIEW `" + _name + "` AS " + this.BodyDefinition + ";";            
        }
        #endregion

        #region MYSQL -> MSSQL

        public string SQLCreateMYSQL2MSSQL()
        {
            // Always targets the dbo schema regardless of _schema.
            return "CREATE VIEW [dbo].[" + _name + "] AS " + this.BodyDefinition + "; \\par \\par GO \\par";
        }
        #endregion

        #region MYSQL -> MYSQL

        public string SQLCreateMYSQL2MYSQL()
        {
            // Places the raw _definition after AS with no CRLF-to-\par conversion, unlike the
            // scripts built on BodyDefinition.
            return "\\par \\cf3 CREATE OR REPLACE \\cf0  \\cf3 VIEW \\cf0 `" + _name + "` \\cf3 AS \\cf0 " + this._definition + "; \\par";            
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

        /// <summary>
        /// Uses the base Name property where the other scripts use the _name field.
        /// </summary>
        public string SQLCreateORACLE2ORACLE()
        {
            // Appends the whole Definition after AS, not the stripped body.
            return "\\cf3CREATE OR REPLACE VIEW  \\cf0 " 
                   + this.Name 
                   + "  \\cf3 AS \\cf0 "
                   + this.Definition + ";";
        }
        #endregion

        #region MSSQL -> MSSQL

        /// <summary>
        /// Appends no GO and no semicolon after the body, unlike this pair's drop.
        /// </summary>
        public string SQLAlterMSSQL2MSSQL()
        {
            // Reuses the stripped body so the source CREATE header is not repeated.
            return "\\par \\cf3ALTER VIEW \\cf0 [" + _schema 
                   + "].[" + _name + "] \\cf3 AS \\cf0 " + this.BodyDefinition;
        }
        #endregion

        #region MSSQL -> MYSQL

        /// <summary>
        /// CREATE OR REPLACE already overwrites an existing view, so alter reuses create. SQLAlter
        /// has checked the setting before this is reached.
        /// </summary>
        public string SQLAlterMSSQL2MYSQL()
        {
            return this.SQLCreateMSSQL2MYSQL();
        }
        #endregion

        #region MYSQL -> MSSQL

        public string SQLAlterMYSQL2MSSQL()
        {
            // Uses the raw _definition and always targets dbo.
            return "\\par \\cf3 ALTER VIEW \\cf0 [dbo].[" + _name + "] \\cf3 AS \\cf0 " + this._definition + ";";
        }
        #endregion

        #region MYSQL -> MYSQL
        public string SQLAlterMYSQL2MYSQL()
        {
            // Alter and create produce identical text for this pair.
            return this.SQLCreateMYSQL2MYSQL();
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
            // Ends with GO so the drop runs as its own batch.
            return " \\cf3 DROP VIEW \\cf0[" + this._schema 
                   + "].[" + _name + "];\\par GO \\par";
        }
        #endregion

        #region MSSQL -> MYSQL

        public string SQLDropMSSQL2MYSQL()
        {
            // Quotes the name in backticks with no schema and adds no GO separator.
            return "\\cf3 DROP VIEW \\cf0 `" + this._name + "`;\\par";
        }
        #endregion

        #region MYSQL -> MSSQL

        public string SQLDropMYSQL2MSSQL()
        {
            // Brackets the name with no schema and ends with GO.
            return "\\cf3 DROP VIEW \\cf0 [" + _name + "];\\par GO \\par";
        }
        #endregion

        #region MYSQL -> MYSQL

        public string SQLDropMYSQL2MYSQL()
        {
            return "\\cf3 DROP VIEW \\cf0 `" + _name + "`;\\par";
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
            // No drop text exists for this pair, so SQLScript returns empty for a view absent on
            // the master side in ORACLE2ORACLE mode.
            return string.Empty;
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
