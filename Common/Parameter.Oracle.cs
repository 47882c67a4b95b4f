/*
 * Writes one parameter declaration per call for procedure scripts that cross into or out of
 * Oracle. The two writers into Oracle adjust the name and share OracleType's map. The two out of
 * Oracle each hold a small map of their own and pass any other type through lowercased. Only the
 * MySQL varchar gets a length.
 */
namespace Common
{
    /// <summary>
    /// The Oracle halves of the parameter writers: the name, then the type in the target dialect,
    /// with no size, as the other cross-server writers do.
    /// </summary>
    public partial class Parameter
    {
        public string SQLScriptMSSQL2ORACLE()
        {
            // SQL Server parameter names carry a leading @ that Oracle does not use, and TrimStart
            // removes every leading @.
            return this.Name.TrimStart('@') + " " + OracleType();
        }

        public string SQLScriptMYSQL2ORACLE()
        {
            return this.Name + " " + OracleType();
        }

        public string SQLScriptORACLE2MSSQL()
        {
            // Oracle names have no @, so one is added, with the optional T-SQL AS before the type:
            // a NUMBER parameter n becomes @n AS numeric.
            string script = "@" + this.Name + " " + @"\cf3 AS \cf0 ";
            switch (this.DataType.ToLower())
            {
                case "number":
                    return script + "numeric";
                case "varchar2":
                    return script + "varchar";
                case "nvarchar2":
                    return script + "nvarchar";
                case "date":
                    return script + "datetime";
                case "clob":
                    return script + "text";
                case "blob":
                    return script + "image";
            }
            return script + this.DataType.ToLower();
        }

        public string SQLScriptORACLE2MYSQL()
        {
            string script = this.Name + " ";
            switch (this.DataType.ToLower())
            {
                case "number":
                    return script + "decimal";
                case "varchar2":
                case "nvarchar2":
                    // MySQL varchar needs a length, so both Oracle string types get 255.
                    return script + "varchar(255)";
                case "date":
                    return script + "datetime";
                case "clob":
                    return script + "longtext";
                case "blob":
                    return script + "longblob";
            }
            return script + this.DataType.ToLower();
        }

        private string OracleType()
        {
            // Example: money gives NUMBER, and double gives FLOAT.
            switch (this.DataType.ToLower())
            {
                case "tinyint":
                case "smallint":
                case "int":
                case "integer":
                case "bigint":
                case "decimal":
                case "numeric":
                case "money":
                case "bit":
                    return "NUMBER";
                case "float":
                case "real":
                case "double":
                    return "FLOAT";
                case "char":
                case "nchar":
                    return "CHAR";
                case "varchar":
                case "nvarchar":
                    return "VARCHAR2";
                case "date":
                case "datetime":
                case "smalldatetime":
                    return "DATE";
                case "text":
                case "ntext":
                case "mediumtext":
                case "longtext":
                    return "CLOB";
            }
            // Any type not listed, such as uniqueidentifier, varbinary or time, falls through to
            // BLOB.
            return "BLOB";
        }
    }
}
