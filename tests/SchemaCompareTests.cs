/*
 * Compare a source database with a target database, both through a saved project run from the
 * command line and directly through DatabaseSchema.CompareTo. WriteProject stores a
 * ComparisonDefinition as project XML in the temp folder, and CmdTests.RunCmd is passed "-" plus
 * that path and a mode switch. In -FILE mode the sync script is written beside the project. The
 * -DB mode test applies the sync and then expects a following -FILE run to produce an empty
 * script. The direct test inspects the ComparedEnum marks, the events, the SyncCmd lines and a
 * second run after re-reading.
 */
using System.IO;
using System.Linq;
using BrameLix;
using Common;
using MideNor;
using VALRETECFactory;
using Xunit;

namespace Tests
{
    public class SchemaCompareTests
    {
        /// <summary>
        /// The differences from Target are these: customer.name is 40 instead of 20 wide, email is
        /// extra, and orders, big_orders and both routines exist only here.
        /// </summary>
        internal const string Source = ReaderTests.ShopSchema + @"
ALTER TABLE customer ADD email VARCHAR(100) NULL;
CREATE PROCEDURE touch_customer(IN p_id INT) BEGIN UPDATE customer SET name = name WHERE id = p_id; END;
CREATE FUNCTION order_count() RETURNS INT READS SQL DATA BEGIN RETURN (SELECT COUNT(*) FROM orders); END;";

        /// <summary>
        /// legacy exists only on this side, so the sync is expected to drop it.
        /// </summary>
        internal const string Target = @"
CREATE TABLE customer (id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, name VARCHAR(20) NOT NULL);
CREATE TABLE legacy (id INT NOT NULL PRIMARY KEY);";

        /// <summary>
        /// A project comparing the two databases, every source object and the target's tables
        /// listed, plus a table that exists nowhere.
        /// </summary>
        internal static string WriteProject(string name, DBConnectionInfo src, DBConnectionInfo dst)
        {
            // All five object kinds are switched on, so the generated script can contain tables,
            // views, routines and indexes.
            ComparisonDefinition def = new ComparisonDefinition();
            def.SourceConnection = src;
            def.TargetConnection = dst;
            def.CompareTables = def.CompareViews = def.CompareStoredProcedures = def.CompareFunctions = def.CompareIndexes = true;
            // "missing" exists in neither database, and the script must not mention it.
            foreach (string table in new[] { "customer", "orders", "missing" })
                def.SourceTables.Add(new Table(table) { Schema = src.Database });
            // legacy is listed on the target side so that the comparison sees it and the script
            // drops it.
            foreach (string table in new[] { "customer", "legacy" })
                def.TargetTables.Add(new Table(table) { Schema = dst.Database });
            def.SourceViews.Add(new View("big_orders") { Schema = src.Database });
            def.SourceStoredProcedures.Add(new StoredProcedure("touch_customer") { Schema = src.Database });
            def.SourceFunctions.Add(new Function("order_count") { Schema = src.Database });
            Project project = new Project(name);
            project.ComparisonDefinitions.Add(def);
            // The script path is derived from this path. For example, /tmp/dbtyp_file.xml gives
            // /tmp/dbtyp_file_schema.sql.
            string path = Path.Combine(Path.GetTempPath(), name + ".xml");
            project.Save(path);
            return path;
        }

        [Fact]
        public void FileModeWritesTheSyncScript()
        {
            string project = WriteProject("dbtyp_file", MariaDb.Create("dbtyp_file_src", Source), MariaDb.Create("dbtyp_file_dst", Target));
            string output;
            Assert.Equal(0, CmdTests.RunCmd(out output, "-" + project, "-FILE"));
            string sql = File.ReadAllText(Path.ChangeExtension(project, null) + "_schema.sql");
            // The file must not contain the RTF paragraph control word.
            Assert.DoesNotContain(@"\par", sql);
            Assert.Contains("DROP TABLE  `legacy`", sql);
            Assert.Contains("CREATE TABLE  `orders`", sql);
            // The column is widened from varchar(20) to the source's varchar(40). The doubled
            // spaces match the generator's output exactly.
            Assert.Contains("MODIFY COLUMN  `name` varchar(40)  NOT NULL", sql);
            Assert.Contains("ADD  `email` varchar(100)  NULL", sql);
            Assert.Contains("FOREIGN KEY  (`customer_id`)   REFERENCES  `customer` (`id`)", sql);
            Assert.Contains("CREATE PROCEDURE `touch_customer`", sql);
            Assert.DoesNotContain("missing", sql);
        }

        [Fact]
        public void DbModeMakesTheTargetMatch()
        {
            DBConnectionInfo dst = MariaDb.Create("dbtyp_db_dst", Target);
            string project = WriteProject("dbtyp_db", MariaDb.Create("dbtyp_db_src", Source), dst);
            string output;
            Assert.Equal(0, CmdTests.RunCmd(out output, "-" + project, "-DB"));
            // information_schema.TABLES also lists views, so big_orders appears here, and legacy's
            // absence shows it was dropped.
            Assert.Equal("big_orders,customer,orders", MariaDb.Scalar(dst, "SELECT GROUP_CONCAT(TABLE_NAME ORDER BY TABLE_NAME) FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE()"));
            // The server reports INT with its display width as int(11).
            Assert.Equal("id int(11),name varchar(40),email varchar(100)", MariaDb.Scalar(dst, "SELECT GROUP_CONCAT(CONCAT(COLUMN_NAME, ' ', COLUMN_TYPE) ORDER BY ORDINAL_POSITION) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = 'customer'"));
            Assert.Equal("fk_orders_customer", MariaDb.Scalar(dst, "SELECT CONSTRAINT_NAME FROM information_schema.REFERENTIAL_CONSTRAINTS WHERE CONSTRAINT_SCHEMA = DATABASE()"));
            Assert.Equal("order_count,touch_customer", MariaDb.Scalar(dst, "SELECT GROUP_CONCAT(ROUTINE_NAME ORDER BY ROUTINE_NAME) FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = DATABASE()"));

            // Deleting the old script ensures the file read below comes only from the following
            // -FILE run.
            File.Delete(Path.ChangeExtension(project, null) + "_schema.sql");
            Assert.Equal(0, CmdTests.RunCmd(out output, "-" + project, "-FILE"));
            // Once the target matches, the comparison finds nothing to change, so the script is
            // blank after trimming.
            Assert.Equal(string.Empty, File.ReadAllText(Path.ChangeExtension(project, null) + "_schema.sql").Trim());
        }

        [Fact]
        public void CompareMarksNewModifiedDroppedAndSkipsExcludedObjects()
        {
            SchemaFactory factory = new SchemaFactory();
            DatabaseSchema src = factory.GetDatabaseSchema(MariaDb.Create("dbtyp_rules_src", Source));
            DatabaseSchema dst = factory.GetDatabaseSchema(MariaDb.Create("dbtyp_rules_dst", Target));
            // Counts the Reading and Comparing events raised by the source side only.
            int events = 0;
            src.Reading += delegate { events++; };
            src.Comparing += delegate { events++; };
            string compared = null;
            src.Compared += delegate(object sender, VALRETECMessageEventArgs e) { compared = e.Message; };
            foreach (DatabaseSchema db in new[] { src, dst })
            {
                // DatabaseSchema uses CompareProcedures, whereas ComparisonDefinition uses
                // CompareStoredProcedures.
                db.CompareTables = db.CompareViews = db.CompareProcedures = db.CompareFunctions = true;
                db.Initialize();
            }
            // Excluding orders after it has been read should mark it DoNotCompare and keep its
            // CREATE TABLE out of the script.
            src.Tables.Single(t => t.Name == "orders").Compare = false;
            Assert.Equal(0, src.CompareTo(dst));

            Assert.Equal("Comparing finished", compared);
            Assert.True(events > 5);
            Assert.Equal(ComparedEnum.DoNotCompare, src.Tables.Single(t => t.Name == "orders").Compared);
            Assert.Equal(ComparedEnum.New, src.Views.Single().Compared);
            Assert.Equal("p_id", src.StoredProcedures.Single().Parameters[0].Name);
            Table customer = src.Tables.Single(t => t.Name == "customer");
            Assert.Equal(ComparedEnum.Modified, customer.Compared);
            Assert.Equal(ComparedEnum.Equal, customer.Columns.Single(c => c.Name == "id").Compared);
            Assert.Equal(ComparedEnum.New, customer.Columns.Single(c => c.Name == "email").Compared);
            // legacy is marked New on the target side, and the source script drops it.
            Assert.Equal(ComparedEnum.New, dst.Tables.Single(t => t.Name == "legacy").Compared);
            string script = string.Join("\n", src.SyncCmd.ToArray());
            Assert.DoesNotContain("CREATE TABLE  `orders`", CoreTests.Plain(script));
            Assert.Contains("DROP TABLE  `legacy`", CoreTests.Plain(script));
            // The target's SQL header names both connections in the form "MySql: host.database".
            Assert.Contains("MySql: 127.0.0.1.dbtyp_rules_dst and MySql: 127.0.0.1.dbtyp_rules_src", CoreTests.Plain(dst.SQL));

            // Read and compared again, both sides start their scripts over.
            foreach (DatabaseSchema db in new[] { src, dst })
                db.Initialize();
            // The exclusion is applied again to the freshly read orders table.
            src.Tables.Single(t => t.Name == "orders").Compare = false;
            Assert.Equal(0, src.CompareTo(dst));
            // An identical script shows that nothing from the first comparison accumulated.
            Assert.Equal(script, string.Join("\n", src.SyncCmd.ToArray()));

            // Indexes read on the source side only: the target gets their catalog with its key.
            src.CompareIndexes = true;
            src.Initialize();
            dst.Initialize();
            Assert.Equal(0, src.CompareTo(dst));
            // With indexes read, the orders index now appears in the source script.
            Assert.Contains("ix_orders_total", string.Join("\n", src.SyncCmd.ToArray()));

            string saved = Path.GetTempFileName();
            src.Save(saved);
            // The saved file includes the target-only table.
            Assert.Contains("legacy", File.ReadAllText(saved));
        }
    }
}
