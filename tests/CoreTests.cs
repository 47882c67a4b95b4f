using Common;
using Xunit;

namespace Tests
{
    public class CoreTests
    {
        internal static string Plain(string rtf)
        {
            return rtf.Replace(@"\par", " ").Replace(@"\cf0", "").Replace(@"\cf3", "").Replace(@"\cf2", "");
        }

        [Fact]
        public void ProceduresSettingGovernsCrossServerProcedureScripts()
        {
            StoredProcedure sp = new StoredProcedure("touch");
            bool procedures = CommonSettings.Default.SchemaEmptyBodyStoredProcedures;
            bool functions = CommonSettings.Default.SchemaEmptyBodyFunctions;
            try
            {
                CommonSettings.Default.SchemaEmptyBodyStoredProcedures = false;
                CommonSettings.Default.SchemaEmptyBodyFunctions = true;
                Assert.Equal("CREATE PROCEDURE `touch` () begin end;", sp.SQLScript(ScriptMode.MSSQL2MYSQL, false));
                Assert.Equal(string.Empty, sp.SQLScript(ScriptMode.MSSQL2ORACLE, false));
                Assert.Equal(string.Empty, sp.SQLScript(ScriptMode.ORACLE2MYSQL, false));

                CommonSettings.Default.SchemaEmptyBodyStoredProcedures = true;
                CommonSettings.Default.SchemaEmptyBodyFunctions = false;
                Assert.Equal(string.Empty, sp.SQLScript(ScriptMode.MSSQL2MYSQL, false));
                Assert.Contains("`touch`", sp.SQLScript(ScriptMode.MYSQL2MYSQL, false));
            }
            finally
            {
                CommonSettings.Default.SchemaEmptyBodyStoredProcedures = procedures;
                CommonSettings.Default.SchemaEmptyBodyFunctions = functions;
            }
        }
    }
}
