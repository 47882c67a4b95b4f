namespace Common
{
	/// <summary>
	/// UNDEFINED is last, so the nine pairings keep their positions.
	/// </summary>
	public enum ScriptMode
	{
		MSSQL2MSSQL,
		MSSQL2MYSQL,
		MYSQL2MSSQL,
		MYSQL2MYSQL,
        MSSQL2ORACLE,
        ORACLE2MSSQL,
        ORACLE2MYSQL,
        MYSQL2ORACLE,
        ORACLE2ORACLE,
        UNDEFINED,
        /// <summary>
        /// One database scripted on its own, with no comparison.
        /// </summary>
        Scripting
	}
}
