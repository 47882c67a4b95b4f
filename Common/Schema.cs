/*
 * Models a database schema and renders its create, alter and drop DDL as text marked up with RTF
 * control words: \cf3 and \cf0 switch colour between keywords and names, and \par ends each
 * statement. SQLScript picks the action from bNotExistInMaster and the inherited _compared state,
 * and then SQLCreate, SQLAlter or SQLDrop dispatch on ScriptMode. Only the MSSQL2MSSQL branch
 * yields text, alter is built as drop plus create, and every name is bracket-escaped through
 * QuoteName. SchemaOwner feeds the AUTHORIZATION clause; if it is left null, that clause renders
 * as [].
 */
using System;
using Common;

namespace Common
{
	public class Schema : SQLObject, ISchema
    {
        ///<summary>
        /// Owner of the schema
        ///</summary>
        protected string _schemaOwner;

        ///<summary>
        /// Flag to include the schema in comparison
        ///</summary>
        protected bool _compare = true;

        /// <summary>
        /// Parameterless construction is possible only from inside the class, so outside callers
        /// must supply a name.
        /// </summary>
        private Schema()
		{
        }

		///<summary>
		/// Constructor: Schema(name)
		///</summary>	
		///<param name="name">Schema name</param>
		public Schema(string name) : this(name, Common.ComparedEnum.New)
		{
        }

		///<summary>
		/// Constructor: Schema(name, compared)
		///</summary>	
		///<param name="name">Schema name</param>
		///<param name="compared">Flag to note db modification</param>
		public Schema(string name, ComparedEnum compared) : base(name, compared)
        {
        }


		///<summary>
		/// Owner of the schema
		///</summary>	
		public string SchemaOwner
		{
			get { return _schemaOwner; }
			set { _schemaOwner = value; }
		}

		/// <summary>
		/// Defaults to true; none of the script methods in this class read it.
		/// </summary>
		public bool Compare
		{
			get { return _compare; }
			set { _compare = value; }
		}

        /// <summary>
        /// Doubles every closing bracket so the value stays inside a [..] delimited identifier, for
        /// example a]b becomes a]]b. Null passes through as null, which string concatenation then
        /// renders as nothing.
        /// </summary>
        private static string QuoteName(string value)
        {
            return value == null ? null : value.Replace("]", "]]");
        }

        #region ISQLScriptable Members

        /// <summary>
        /// When bNotExistInMaster is true the schema is dropped whatever _compared holds. Otherwise
        /// New gives a create, Modified gives an alter, and any other state gives the empty string.
        /// </summary>
        public string SQLScript(ScriptMode mode, bool bNotExistInMaster)
        {
            string strReturn = string.Empty;
            if (bNotExistInMaster)
                strReturn = SQLDrop(mode);
            else
                switch (_compared)
                {
                    case ComparedEnum.New:
                        strReturn = SQLCreate(mode);
                        break;
                    case ComparedEnum.Modified:
                        strReturn = SQLAlter(mode);
                        break;
                    default:
                        break;
                }
            return strReturn;
        }

        #region Create script

        /// <summary>
        /// Only ScriptMode.MSSQL2MSSQL produces text; every other mode falls to default and returns
        /// the empty string, so the other engine-pair create methods are not reached from here.
        /// </summary>
        public string SQLCreate(ScriptMode mode)
        {
            string strReturn = string.Empty;
            switch (mode)
            {
                case ScriptMode.MSSQL2MSSQL:
                    strReturn = SQLCreateMSSQL2MSSQL();
                    break;
                default:
                    break;
            }
            return strReturn;
        }

        /// <summary>
        /// Same mode dispatch as SQLCreate, reaching only SQLAlterMSSQL2MSSQL.
        /// </summary>
        public string SQLAlter(ScriptMode mode)
        {
            string strReturn = string.Empty;
            switch (mode)
            {
                case ScriptMode.MSSQL2MSSQL:
                    strReturn = SQLAlterMSSQL2MSSQL();
                    break;
                default:
                    break;
            }
            return strReturn;
        }

        public string SQLDrop(ScriptMode mode)
        {
            string strReturn = string.Empty;
            switch (mode)
            {
                case ScriptMode.MSSQL2MSSQL:
                    strReturn = SQLDropMSSQL2MSSQL();
                    break;
                default:
                    break;
            }
            return strReturn;
        }

        #region Create MSSQL2MSSQL

        public string SQLCreateMSSQL2MSSQL()
        {
            string strDDL;
            // For Name sales and owner dbo this builds \cf3 CREATE SCHEMA \cf0 [sales] \cf3
            // AUTHORIZATION \cf0 [dbo]; \par, with keywords in colour 3, names in colour 0 and an
            // RTF paragraph break at the end.
            strDDL = @"\cf3 CREATE SCHEMA \cf0 [" + QuoteName(Name) + @"] \cf3 AUTHORIZATION \cf0 [" + QuoteName(_schemaOwner) + @"]; \par";
            return strDDL;
        }

        #endregion

        #region Create MSSQL2MYSQL

        /// <summary>
        /// Returns the empty string, as do all the other engine-pair Create, Alter and Drop methods
        /// below except the MSSQL2MSSQL ones.
        /// </summary>
        public string SQLCreateMSSQL2MYSQL()
        {
            string strDDL = string.Empty;
            return strDDL;
        }

        #endregion

        #region Create MYSQL2MSSQL

        public string SQLCreateMYSQL2MSSQL()
        {
            string strDDL = string.Empty;
            return strDDL;
        }

        #endregion

        #region Create MYSQL2MYSQL

        public string SQLCreateMYSQL2MYSQL()
        {
            string strDDL = string.Empty;
            return strDDL;
        }

        #endregion

        #region Create MSSQL2ORACLE

        public string SQLCreateMSSQL2ORACLE()
        {
            string strDDL = string.Empty;
            return strDDL;
        }

        #endregion

        #region Create MYSQL2ORACLE

        public string SQLCreateMYSQL2ORACLE()
        {
            string strDDL = string.Empty;
            return strDDL;
        }

        #endregion

        #region Create ORACLE2MSSQL

        public string SQLCreateORACLE2MSSQL()
        {
            string strDDL = string.Empty;
            return strDDL;
        }

        #endregion

        #region Create ORACLE2MYSQL

        public string SQLCreateORACLE2MYSQL()
        {
            string strDDL = string.Empty;
            return strDDL;
        }

        #endregion

        #region Create ORACLE2ORACLE

        public string SQLCreateORACLE2ORACLE()
        {
            string strDDL = string.Empty;
            return strDDL;
        }

        #endregion

        #region Alter MSSQL2MSSQL

        public string SQLAlterMSSQL2MSSQL()
        {
            // The drop comes first because CREATE SCHEMA fails on a name that already exists. The
            // drop text ends in \par, so the create starts on a new line of the output.
            string strDDL = SQLDropMSSQL2MSSQL() + SQLCreateMSSQL2MSSQL();
            return strDDL;
        }

        #endregion

        #region Alter MSSQL2MYSQL

        /// <summary>
        /// Alter methods for the other engine pairs do not fall back to drop plus create; they
        /// return the empty string.
        /// </summary>
        public string SQLAlterMSSQL2MYSQL()
        {
            string strDDL = string.Empty;
            return strDDL;
        }

        #endregion

        #region Alter MYSQL2MSSQL

        public string SQLAlterMYSQL2MSSQL()
        {
            string strDDL = string.Empty;
            return strDDL;
        }

        #endregion

        #region Alter MYSQL2MYSQL

        public string SQLAlterMYSQL2MYSQL()
        {
            string strDDL = string.Empty;
            return strDDL;
        }

        #endregion

        #region Alter MSSQL2ORACLE

        public string SQLAlterMSSQL2ORACLE()
        {
            string strDDL = string.Empty;
            return strDDL;
        }

        #endregion

        #region Alter MYSQL2ORACLE

        public string SQLAlterMYSQL2ORACLE()
        {
            string strDDL = string.Empty;
            return strDDL;
        }

        #endregion

        #region Alter ORACLE2MSSQL

        public string SQLAlterORACLE2MSSQL()
        {
            string strDDL = string.Empty;
            return strDDL;
        }

        #endregion

        #region Alter ORACLE2MYSQL

        public string SQLAlterORACLE2MYSQL()
        {
            string strDDL = string.Empty;
            return strDDL;
        }

        #endregion

        #region Alter ORACLE2ORACLE

        public string SQLAlterORACLE2ORACLE()
        {
            string strDDL = string.Empty;
            return strDDL;
        }

        #endregion

        #region Drop MSSQL2MSSQL

        public string SQLDropMSSQL2MSSQL()
        {
            // This is a regular string, so \\par emits a single backslash and gives the same \par
            // terminator as the create script, but with no space before it.
            return @"\cf3 DROP SCHEMA \cf0 [" + QuoteName(Name) + "];\\par";
        }

        #endregion

        #region Drop MSSQL2MYSQL

        public string SQLDropMSSQL2MYSQL()
        {
            string strDDL = string.Empty;
            return strDDL;
        }

        #endregion

        #region Drop MYSQL2MSSQL

        public string SQLDropMYSQL2MSSQL()
        {
            string strDDL = string.Empty;
            return strDDL;
        }

        #endregion

        #region Drop MYSQL2MYSQL

        public string SQLDropMYSQL2MYSQL()
        {
            string strDDL = string.Empty;
            return strDDL;
        }

        #endregion

        #region Drop MSSQL2ORACLE

        public string SQLDropMSSQL2ORACLE()
        {
            string strDDL = string.Empty;
            return strDDL;
        }

        #endregion

        #region Drop MYSQL2ORACLE

        public string SQLDropMYSQL2ORACLE()
        {
            string strDDL = string.Empty;
            return strDDL;
        }

        #endregion

        #region Drop ORACLE2MSSQL

        public string SQLDropORACLE2MSSQL()
        {
            string strDDL = string.Empty;
            return strDDL;
        }

        #endregion

        #region Drop ORACLE2MYSQL

        public string SQLDropORACLE2MYSQL()
        {
            string strDDL = string.Empty;
            return strDDL;
        }

        #endregion

        #region Drop ORACLE2ORACLE

        public string SQLDropORACLE2ORACLE()
        {
            string strDDL = string.Empty;
            return strDDL;
        }

        #endregion
        #endregion

        #endregion
    }
}
