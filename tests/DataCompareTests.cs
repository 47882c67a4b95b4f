using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using BrameLix;
using Common;
using Xunit;
using ZenlaZa;

namespace Tests
{
    public class DataCompareTests
    {
        const string Prices = "CREATE TABLE price (code INT NOT NULL PRIMARY KEY, label VARCHAR(40) NULL, amount DECIMAL(10,2) NULL, valid_from DATETIME NULL, note VARCHAR(40) NULL);";

        /// <summary>
        /// 'C:\\parts' is a MariaDB escape for a single backslash. The expected INSERT escapes it
        /// again as C:\\parts. O''Brien likewise reappears doubled.
        /// </summary>
        const string Source = Prices + @"
INSERT INTO price VALUES (1, 'O''Brien', 10.50, '2020-01-02 03:04:05', 'src'), (2, 'same', NULL, NULL, 'x'), (4, 'C:\\parts', 4.00, NULL, NULL), (5, 'was null', 1.00, NULL, NULL);
CREATE TABLE tag (id INT NOT NULL PRIMARY KEY, name VARCHAR(20));
INSERT INTO tag VALUES (1, 'a');";

        /// <summary>
        /// Against Source: 2 is identical, 3 exists only here, 4 only in the source, and 5 differs
        /// only by NULL amount. tag's key is BIGINT against INT.
        /// </summary>
        const string Target = Prices + @"
INSERT INTO price VALUES (1, 'OBrien', 9.99, '2020-01-02 03:04:05', 'dst'), (2, 'same', NULL, NULL, 'x'), (3, 'old', 1.00, NULL, NULL), (5, 'was null', NULL, NULL, NULL);
CREATE TABLE tag (id BIGINT NOT NULL PRIMARY KEY, name VARCHAR(20));
INSERT INTO tag VALUES (2, 'b');";

        /// <summary>
        /// A data-only project: price with its note column excluded, and tag, whose key type
        /// differs between the sides.
        /// </summary>
        static string WriteProject(string name, DBConnectionInfo src, DBConnectionInfo dst)
        {
            ComparisonDataDefinition def = new ComparisonDataDefinition();
            def.SourceConnection = src;
            def.TargetConnection = dst;
            Table price = new Table("price") { Schema = dst.Database };
            price.Columns.Add(new Column("note") { Compare = false });
            def.Tables.Add(price);
            def.Tables.Add(new Table("tag") { Schema = dst.Database });
            Project project = new Project(name);
            project.ComparisonDataDefinitions.Add(def);
            string path = Path.Combine(Path.GetTempPath(), name + ".xml");
            project.Save(path);
            return path;
        }

        /// <summary>
        /// Runs act under de-DE, whose decimal separator is a comma.
        /// </summary>
        internal static void InCommaCulture(Action act)
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                act();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void FileModeScriptsDeleteUpdateAndInsert()
        {
            string project = WriteProject("dbtyp_dfile", MariaDb.Create("dbtyp_dfile_src", Source), MariaDb.Create("dbtyp_dfile_dst", Target));
            string output;
            // Numbers are written the same under a culture whose decimal separator is a comma.
            InCommaCulture(() => Assert.Equal(0, CmdTests.RunCmd(out output, "-" + project, "-FILE")));
            // ChangeExtension with null drops ".xml", so "dbtyp_dfile.xml" gives
            // "dbtyp_dfile_data.sql".
            string[] sql = File.ReadAllLines(Path.ChangeExtension(project, null) + "_data.sql");
            // Deletes come before updates and updates before inserts, inside one transaction with
            // foreign key checks off. note appears in no statement, and tag gets none. Code 5's
            // update resets every compared column, not only amount. Times gain ".000".
            Assert.Equal(new[] {
                "START TRANSACTION;",
                "SET FOREIGN_KEY_CHECKS = 0;",
                "DELETE FROM `price` WHERE `code` = 3 ;",
                "UPDATE `price` SET `label` = 'O''Brien',`amount` = 10.50,`valid_from` = '2020-01-02 03:04:05.000' WHERE `code` = 1 ;",
                "UPDATE `price` SET `label` = 'was null',`amount` = 1.00,`valid_from` = NULL WHERE `code` = 5 ;",
                @"INSERT INTO `price` (`code`,`label`,`amount`,`valid_from`) VALUES (4,'C:\\parts',4.00,NULL);",
                "SET FOREIGN_KEY_CHECKS = 1;",
                "COMMIT;" }, sql);
        }

        [Fact]
        public void DbModeMakesTheTargetRowsEqualTheSource()
        {
            DBConnectionInfo src = MariaDb.Create("dbtyp_ddb_src", Source);
            DBConnectionInfo dst = MariaDb.Create("dbtyp_ddb_dst", Target);
            string project = WriteProject("dbtyp_ddb", src, dst);
            string output;
            Assert.Equal(0, CmdTests.RunCmd(out output, "-" + project, "-DB"));
            // CONCAT_WS skips NULL arguments, so IFNULL puts in '-' to keep NULLs from shifting
            // the fields.
            const string rows = "SELECT GROUP_CONCAT(CONCAT_WS('|', code, label, IFNULL(amount, '-'), IFNULL(valid_from, '-')) ORDER BY code) FROM price";
            Assert.Equal(MariaDb.Scalar(src, rows), MariaDb.Scalar(dst, rows));
            // note is excluded from comparison, so the target keeps 'dst'.
            Assert.Equal("dst", MariaDb.Scalar(dst, "SELECT note FROM price WHERE code = 1"));
            // tag's key types differ, so its rows are left alone.
            Assert.Equal("2", MariaDb.Scalar(dst, "SELECT GROUP_CONCAT(id) FROM tag"));
        }

        static DataTable Rows(string name, Type keyType, params object[][] rows)
        {
            DataTable dt = new DataTable(name);
            dt.Columns.Add("id", keyType);
            dt.Columns.Add("name", typeof(string));
            foreach (object[] row in rows)
                dt.Rows.Add(row);
            return dt;
        }

        internal static DataCompareTable Mapped(string schema)
        {
            // id is the key column and name is not.
            DataCompareTable t = new DataCompareTable(schema, "item", "");
            t.Columns.Add(new DataCompareColumn("id", "int", true));
            t.Columns.Add(new DataCompareColumn("name", "varchar", false));
            return t;
        }

        /// <summary>
        /// Compares one source and one target table through SQLCompareEngine; gives the result
        /// DataSet and the target table's outcome.
        /// </summary>
        internal static DataSet Compare(DataTable source, DataTable target, out DataCompareTable dst)
        {
            dst = Mapped("t");
            return Compare(source, target, Mapped("s"), dst);
        }

        internal static DataSet Compare(DataTable source, DataTable target, DataCompareTable src, DataCompareTable dst)
        {
            DataSet dsSource = new DataSet();
            dsSource.Tables.Add(source);
            DataSet dsTarget = new DataSet();
            dsTarget.Tables.Add(target);
            // The map's key is the target table and its value the source table.
            return new SQLCompareEngine(new Dictionary<DataCompareTable, DataCompareTable> { { dst, src } }).CompareResults(dsSource, dsTarget);
        }

        [Fact]
        public void CompareRulesKeyMatchNullChangesKeyMismatchAndMissingKey()
        {
            DataCompareTable dst;
            // DataTable names follow "[schema].[table]" of the mapped tables. Expected counts: 1
            // identical; 2 and 3 modified, since NULL against a value counts as a change; 4 added;
            // 5 deleted.
            DataSet res = Compare(
                Rows("[s].[item]", typeof(int), new object[] { 1, "same" }, new object[] { 2, "new" }, new object[] { 3, null }, new object[] { 4, "only source" }),
                Rows("[t].[item]", typeof(int), new object[] { 1, "same" }, new object[] { 2, "old" }, new object[] { 3, "was set" }, new object[] { 5, "only target" }),
                out dst);
            Assert.Equal(DataCompareResult.OK, dst.ComparedResult.DataCompareResult);
            DataCompareStatistic stat = dst.ComparedResult.DataCompareStatistic;
            Assert.Equal(1, stat.CountIdentical);
            Assert.Equal(2, stat.CountModified);
            Assert.Equal(1, stat.CountAdded);
            Assert.Equal(1, stat.CountDeleted);

            Compare(Rows("[s].[item]", typeof(int), new object[] { 1, "a" }),
                    Rows("[t].[item]", typeof(long), new object[] { 1, "a" }), out dst);
            // An int key against a long key makes the table PK_Different.
            Assert.Equal(DataCompareResult.PK_Different, dst.ComparedResult.DataCompareResult);

            DataTable noKey = Rows("[s].[item]", typeof(int), new object[] { 1, "a" });
            DataTable noKeyTarget = Rows("[t].[item]", typeof(int), new object[] { 1, "a" });
            // Neither table has a key column, which gives PK_Missing.
            DataCompareTable src = new DataCompareTable("s", "item", "");
            src.Columns.Add(new DataCompareColumn("name", "varchar", false));
            DataCompareTable target = new DataCompareTable("t", "item", "");
            target.Columns.Add(new DataCompareColumn("name", "varchar", false));
            DataSet a = new DataSet(); a.Tables.Add(noKey);
            DataSet b = new DataSet(); b.Tables.Add(noKeyTarget);
            new SQLCompareEngine(new Dictionary<DataCompareTable, DataCompareTable> { { target, src } }).CompareResults(a, b);
            Assert.Equal(DataCompareResult.PK_Missing, target.ComparedResult.DataCompareResult);

            // Key columns in another order on the target still pair by name.
            DataTable reordered = new DataTable("[t].[item]");
            // The target lists name before id. With both marked as keys, the row still pairs as
            // identical.
            reordered.Columns.Add("name", typeof(string));
            reordered.Columns.Add("id", typeof(int));
            reordered.Rows.Add("a", 1);
            DataCompareTable keySource = Mapped("s"), keyTarget = Mapped("t");
            keySource.Columns[1].IsPrimaryKeyColumn = keyTarget.Columns[1].IsPrimaryKeyColumn = true;
            Compare(Rows("[s].[item]", typeof(int), new object[] { 1, "a" }), reordered, keySource, keyTarget);
            Assert.Equal(1, keyTarget.ComparedResult.DataCompareStatistic.CountIdentical);

            // Binary values are compared by their bytes.
            DataTable bytes = new DataTable("[s].[item]");
            // Clone copies columns but no rows. The renamed copy then serves as the target.
            bytes.Columns.Add("id", typeof(int));
            bytes.Columns.Add("name", typeof(byte[]));
            DataTable otherBytes = bytes.Clone();
            otherBytes.TableName = "[t].[item]";
            bytes.Rows.Add(1, new byte[] { 1 });
            otherBytes.Rows.Add(1, new byte[] { 2 });
            Compare(bytes, otherBytes, out dst);
            Assert.Equal(1, dst.ComparedResult.DataCompareStatistic.CountModified);
        }

        [Fact]
        public void MySqlEngineSearchesTextAndNumbers()
        {
            DBConnectionInfo info = MariaDb.Create("dbtyp_search", "CREATE TABLE item (id INT PRIMARY KEY, name VARCHAR(20)); INSERT INTO item VALUES (1, 'apple'), (2, 'pear'), (12, 'plum');");
            DataCompareTable item = Mapped("dbtyp_search");
            // Textual search matches a substring: "pl" finds apple and plum but not pear.
            item.SearchCondition = new SearchCondition(SearchMode.Normal, SearchType.Textual, "pl", false);
            DataTable found = SQLExecuteFactory.GetSQLExecuteEngine(info, new List<DataCompareTable> { item }).DataSearchExecute().Tables[0];
            Assert.Equal(new[] { "apple", "plum" }, found.Rows.Cast<DataRow>().Select(r => r["name"].ToString()).OrderBy(n => n).ToArray());
            // Numeric search matches whole values, so "12" finds id 12 and not 1 or 2.
            item.SearchCondition = new SearchCondition(SearchMode.Normal, SearchType.Numeric, "12", false);
            found = SQLExecuteFactory.GetSQLExecuteEngine(info, new List<DataCompareTable> { item }).DataSearchExecute().Tables[0];
            Assert.Equal("plum", found.Rows.Cast<DataRow>().Single()["name"]);
            // The generated SELECT is unaffected by the search condition.
            Assert.Equal("SELECT `id`, `name` FROM `item`", SQLQueryGeneratorFactory.GetSQLQueryGenerator(DBServerType.MySql).GenerateQueries(new List<DataCompareTable> { item })[0].Query);
            // A phrase that no column can hold finds no row.
            item.Columns.RemoveAt(1);
            // With only the int column left, "pear" cannot match anything, so zero rows are
            // returned.
            item.SearchCondition = new SearchCondition(SearchMode.Normal, SearchType.Numeric, "pear", false);
            Assert.Equal(0, SQLExecuteFactory.GetSQLExecuteEngine(info, new List<DataCompareTable> { item }).DataSearchExecute().Tables[0].Rows.Count);
        }
    }
}
