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

        internal static Table OrdersTable()
        {
            Table table = new Table("orders");
            Column id = new Column("id") { DataType = "int", ColumnType = "int(11)", IsNullable = "NO", Extra = "auto_increment" };
            Column name = new Column("name") { DataType = "varchar", ColumnType = "varchar(40)", IsNullable = "YES", CharacterMaximumLength = "40", ColumnDefault = "'none'" };
            table.Columns.Add(id);
            table.Columns.Add(name);
            Constraint pk = new Constraint("PRIMARY");
            pk.SetType("PRIMARY KEY");
            pk.Columns.Add(new ConstraintColumn("id"));
            table.Constraints.Add(pk);
            return table;
        }

        [Fact]
        public void TableCreateScriptMySqlToMySql()
        {
            string sql = Plain(OrdersTable().SQLScript(ScriptMode.MYSQL2MYSQL, false));
            string flat = System.Text.RegularExpressions.Regex.Replace(sql, @"\s+", " ");
            Assert.Contains("CREATE TABLE `orders` (", flat);
            Assert.Contains("`id` int(11) NOT NULL auto_increment", flat);
            Assert.Contains("`name` varchar(40) NULL DEFAULT 'none'", flat);
            Assert.Contains("PRIMARY KEY (`id`)", flat);
        }
    }
}
