using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Common;
using Xunit;

namespace Tests
{
    public class CoreTests
    {
        internal static string Plain(string rtf)
        {
            // Strips RTF paragraph and colour codes so scripts compare as plain text. \par becomes
            // a space.
            return rtf.Replace(@"\par", " ").Replace(@"\cf0", "").Replace(@"\cf3", "").Replace(@"\cf2", "");
        }

        [Fact]
        public void ViewAndTriggerBodiesStartAfterTheirAsKeyword()
        {
            View view = new View("mass_orders") { Definition = "CREATE VIEW mass_orders AS SELECT 1" };
            // The body is everything after AS, including the leading space. Setting BodyDefinition
            // with a full statement stores only that part too.
            Assert.Equal(" SELECT 1", view.BodyDefinition);
            view.BodyDefinition = "CREATE VIEW base_orders AS SELECT 2";
            Assert.Equal(" SELECT 2", view.BodyDefinition);
            Trigger trigger = new Trigger("trg_mass") { BodyDefinition = "CREATE TRIGGER trg_mass ON orders AFTER INSERT AS SELECT 1" };
            Assert.Equal(" SELECT 1", trigger.BodyDefinition);
            // A Trigger read without a Definition attribute gives an empty string, not null.
            Trigger read = (Trigger)new XmlSerializer(typeof(Trigger)).Deserialize(new StringReader("<Trigger Name=\"t\" />"));
            Assert.Equal(string.Empty, read.Definition);
        }

        [Fact]
        public void CrossServerScriptsKeepTheTargetsSyntax()
        {
            // MySQL keys all named PRIMARY get names of their own on SQL Server.
            string[] keys = new string[2];
            for (int i = 0; i < keys.Length; i++)
            {
                Constraint pk = new Constraint("PRIMARY");
                pk.SetType("PRIMARY KEY");
                pk.Columns.Add(new ConstraintColumn("id"));
                // Each call must invent a different PRIMARY_n name, or two keys would collide on
                // SQL Server.
                keys[i] = Regex.Match(pk.SQLScript(ScriptMode.MYSQL2MSSQL), @"\[PRIMARY_\d+\]").Value;
            }
            Assert.NotEqual(keys[0], keys[1]);

            // The source's index kind or method has no Oracle form.
            Index index = new Index("ix_total") { IndexType = "NONCLUSTERED", TableName = "orders" };
            index.IndexKeys.Add(new IndexKey("total"));
            // Whitespace is collapsed, so only the tokens count. NONCLUSTERED and BTREE must both
            // vanish for Oracle.
            Assert.Equal("CREATE INDEX ix_total ON orders(total)", Regex.Replace(Plain(index.SQLScript(ScriptMode.MSSQL2ORACLE, false)), @"\s+", " ").Trim());
            index.IndexType = "BTREE";
            Assert.Equal("CREATE INDEX ix_total ON orders(total)", Regex.Replace(Plain(index.SQLScript(ScriptMode.MYSQL2ORACLE, false)), @"\s+", " ").Trim());

            // A changed trigger is altered as a trigger.
            bool triggers = CommonSettings.Default.SchemaEmptybodyTriggers;
            // CommonSettings.Default is shared by every test, so each changed setting is restored
            // in finally.
            try
            {
                CommonSettings.Default.SchemaEmptybodyTriggers = false;
                Assert.Contains("ALTER TRIGGER", new Trigger("trg", ComparedEnum.Modified).SQLScript(ScriptMode.MYSQL2MSSQL, false));
            }
            finally
            {
                CommonSettings.Default.SchemaEmptybodyTriggers = triggers;
            }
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
                // With SchemaEmptyBodyStoredProcedures false, MSSQL to MySQL gives an empty-bodied
                // procedure, while Oracle modes give nothing. The functions setting is flipped the
                // other way to show it is not the one consulted.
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
