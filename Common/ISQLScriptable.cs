/*
 * Declares the SQL scripting contract for compared objects. It has create, alter and drop methods
 * that take a ScriptMode, a general SQLScript method, and one parameterless create, alter and drop
 * method for each of the nine source-to-target pairs in ScriptMode. UNDEFINED and Scripting have
 * no pair-specific method.
 */
using System;

namespace Common
{
	public interface ISQLScriptable
	{
		/// <summary>
		/// bNotExistInMaster is passed beside the mode. Only implementations decide what the flag
		/// changes.
		/// </summary>
		string SQLScript(ScriptMode mode, Boolean bNotExistInMaster);

		string SQLCreate(ScriptMode mode);

		string SQLAlter(ScriptMode mode);

		string SQLDrop(ScriptMode mode);

		string SQLCreateMSSQL2MSSQL();

		string SQLCreateMSSQL2MYSQL();

		string SQLCreateMYSQL2MSSQL();

		string SQLCreateMYSQL2MYSQL();

        string SQLCreateMSSQL2ORACLE();

        string SQLCreateMYSQL2ORACLE();

        string SQLCreateORACLE2MSSQL();

        string SQLCreateORACLE2MYSQL();

        string SQLCreateORACLE2ORACLE();

        string SQLAlterMSSQL2MSSQL();

		string SQLAlterMSSQL2MYSQL();

        string SQLAlterMYSQL2MSSQL();

        string SQLAlterMYSQL2MYSQL();

        string SQLAlterMSSQL2ORACLE();

        string SQLAlterMYSQL2ORACLE();

        string SQLAlterORACLE2MSSQL();

        string SQLAlterORACLE2MYSQL();

        string SQLAlterORACLE2ORACLE();

		string SQLDropMSSQL2MSSQL();

		string SQLDropMSSQL2MYSQL();

        string SQLDropMYSQL2MSSQL();

        string SQLDropMYSQL2MYSQL();

        string SQLDropMSSQL2ORACLE();

        string SQLDropMYSQL2ORACLE();

        string SQLDropORACLE2MSSQL();

        string SQLDropORACLE2MYSQL();

        string SQLDropORACLE2ORACLE();
	}
}
