/*
 * Scripting contract with one mode-driven SQLScript method plus one method for each of the nine
 * source-to-target pairs among MSSQL, MySQL and Oracle.
 */
using System.Xml.Serialization;

namespace Common
{
    public interface ISQLObject
    {
        /// <summary>
        /// How the mode relates to the nine pair-specific methods is left to each implementer.
        /// </summary>
        string SQLScript(ScriptMode mode);

        #region MSSQL -> MSSQL

        string SQLScriptMSSQL2MSSQL();

        #endregion

        #region MSSQL -> MYSQL

        string SQLScriptMSSQL2MYSQL();

        #endregion

        #region MYSQL -> MSSQL

        string SQLScriptMYSQL2MSSQL();

        #endregion

        #region MYSQL -> MYSQL

        string SQLScriptMYSQL2MYSQL();

        #endregion

        #region MSSQL -> ORACLE

        /// <summary>
        /// In each method name the source server comes first and the target second, matching the
        /// region headings.
        /// </summary>
        string SQLScriptMSSQL2ORACLE();

        #endregion

        #region MYSQL -> ORACLE

        string SQLScriptMYSQL2ORACLE();

        #endregion

        #region ORACLE -> MSSQL

        string SQLScriptORACLE2MSSQL();

        #endregion

        #region ORACLE -> MYSQL

        string SQLScriptORACLE2MYSQL();

        #endregion

        #region ORACLE -> ORACLE

        string SQLScriptORACLE2ORACLE();

        #endregion
    }
}
