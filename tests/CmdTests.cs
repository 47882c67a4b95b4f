using System;
using System.IO;
using BrameLix;
using Common;
using Xunit;

namespace Tests
{
    public class CmdTests
    {
        /// <summary>
        /// Runs DBTYPCmd's Main with the given arguments; gives its exit code and what it printed.
        /// </summary>
        internal static int RunCmd(out string output, params string[] args)
        {
            // Console.Out is restored in finally, so a throwing Main cannot leave later tests
            // writing into this capture.
            TextWriter console = Console.Out;
            StringWriter capture = new StringWriter();
            Console.SetOut(capture);
            try
            {
                // Main is reached through the assembly's entry point, and its return value is
                // taken as the exit code. args travels as the single element of the parameter
                // array. An exception from Main arrives wrapped in TargetInvocationException.
                return (int)typeof(DBTYPCmd.ProjectHandler).Assembly.EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetOut(console);
                // output is assigned in finally, so callers get the printed text even when Main
                // throws.
                output = capture.ToString();
            }
        }

        [Fact]
        public void ArgumentChecksAnswerWithMessageAndExitCodeOne()
        {
            string output;
            // GetTempFileName creates the empty file, so the path exists. Only the ".missing"
            // variant fails the existence check.
            string project = Path.GetTempFileName();
            Assert.Equal(1, RunCmd(out output));
            Assert.Contains("Wrong number of parameters.", output);
            // Three delimited arguments are still too many. One and two pass the count, as the
            // later calls show.
            Assert.Equal(1, RunCmd(out output, "-" + project, "-FILE", "-DB"));
            Assert.Contains("Wrong number of parameters.", output);
            // Every argument needs a leading '-'. Here the project path lacks it; below, the
            // command lacks it.
            Assert.Equal(1, RunCmd(out output, project));
            Assert.Contains("Parameters delimiters missing.", output);
            Assert.Equal(1, RunCmd(out output, "-" + project, "FILE"));
            Assert.Contains("Parameters delimiters missing.", output);
            Assert.Equal(1, RunCmd(out output, "-" + project + ".missing"));
            Assert.Contains("Specified project file is missing.", output);
            // Only FILE and DB are known commands here, so SYNC is rejected after the file check
            // succeeds.
            Assert.Equal(1, RunCmd(out output, "-" + project, "-SYNC"));
            Assert.Contains("Specified command is not valid.", output);
        }

        [Fact]
        public void UnreadableProjectIsReportedAndLogged()
        {
            string project = Path.GetTempFileName();
            File.WriteAllText(project, "<notAProject/>");
            string logFolder = Path.Combine(Path.GetDirectoryName(typeof(DBTYPCmd.ProjectHandler).Assembly.Location), "log");
            // One second is taken off the start to allow for coarse file timestamps on the log
            // file.
            DateTime start = DateTime.Now.AddSeconds(-1);
            string output;
            // An unreadable project still exits with 0. The failure shows only as a printed
            // message and a Global_* log entry.
            Assert.Equal(0, RunCmd(out output, "-" + project, "-FILE"));
            Assert.Contains("Can not load project", output);
            Assert.Contains(Directory.GetFiles(logFolder, "Global_*"), f => File.GetLastWriteTime(f) >= start && File.ReadAllText(f).Contains("Can not load project"));
        }

        [Fact]
        public void SavedProjectLoadsWithDefinitionsConnectionsAndObjectLists()
        {
            Project project = new Project("shop");
            ComparisonDefinition def = new ComparisonDefinition();
            def.SourceConnection = new DBConnectionInfo(DBServerType.MySql, "Server=127.0.0.1;Database=src;");
            def.TargetConnection = new DBConnectionInfo(DBServerType.SQLServer, "Server=db;Database=dst;");
            def.CompareTables = true;
            def.SourceTables.Add(new Table("orders") { Compare = false });
            def.SourceViews.Add(new View("big_orders"));
            def.SourceStoredProcedures.Add(new StoredProcedure("touch"));
            def.TargetFunctions.Add(new Function("total"));
            project.ComparisonDefinitions.Add(def);
            ComparisonDataDefinition data = new ComparisonDataDefinition();
            Table customer = new Table("customer");
            customer.Columns.Add(new Column("id") { IsDataComparisonKey = true });
            customer.Columns.Add(new Column("note") { Compare = false });
            data.Tables.Add(customer);
            project.ComparisonDataDefinitions.Add(data);
            string path = Path.GetTempFileName();
            project.Save(path);

            Project loaded = (Project)new XmlSerialization(typeof(Project)).DeserializeObject(path);
            Assert.Equal("shop", loaded.Name);
            ComparisonDefinition back = loaded.ComparisonDefinitions[0];
            Assert.Equal(DBServerType.SQLServer, back.TargetConnection.serverType);
            Assert.Equal("Server=127.0.0.1;Database=src;", back.SourceConnection.connectionString);
            // Database is read out of the connection string: "Database=src" gives "src".
            Assert.Equal("src", back.SourceConnection.Database);
            Assert.True(back.CompareTables);
            // CompareViews is never set, so it keeps its default of false through the save and
            // load.
            Assert.False(back.CompareViews);
            Assert.False(back.SourceTables[0].Compare);
            Assert.Equal("big_orders", back.SourceViews[0].Name);
            Assert.Equal("touch", back.SourceStoredProcedures[0].Name);
            Assert.Equal("total", back.TargetFunctions[0].Name);
            Table backCustomer = loaded.ComparisonDataDefinitions[0].Tables[0];
            Assert.True(backCustomer.Columns[0].IsDataComparisonKey);
            Assert.False(backCustomer.Columns[1].Compare);
        }
        /// <summary>
        /// A project with two schema and two data definitions, each on its own MariaDB pair k:
        /// the source has item_k with other rows than the target's and a table extra_k the target
        /// lacks.
        /// </summary>
        static string WriteTwoPairProject(out DBConnectionInfo[] targets)
        {
            Project project = new Project("dbtyp_pairs");
            targets = new DBConnectionInfo[2];
            for (int k = 1; k <= 2; k++)
            {
                string item = "CREATE TABLE item_" + k + " (id INT NOT NULL PRIMARY KEY, name VARCHAR(20));";
                // Source rows (1,'src'),(2,'new') against target (1,'dst'),(3,'old'). Syncing must
                // update 1, insert 2 and delete 3, giving "1src,2new". extra_k must be created
                // empty.
                DBConnectionInfo src = MariaDb.Create("dbtyp_pair" + k + "_src", item + "CREATE TABLE extra_" + k + " (id INT NOT NULL PRIMARY KEY); INSERT INTO item_" + k + " VALUES (1, 'src'), (2, 'new');");
                DBConnectionInfo dst = targets[k - 1] = MariaDb.Create("dbtyp_pair" + k + "_dst", item + "INSERT INTO item_" + k + " VALUES (1, 'dst'), (3, 'old');");
                ComparisonDefinition def = new ComparisonDefinition();
                def.SourceConnection = src;
                def.TargetConnection = dst;
                def.CompareTables = true;
                def.SourceTables.Add(new Table("item_" + k) { Schema = src.Database });
                def.SourceTables.Add(new Table("extra_" + k) { Schema = src.Database });
                def.TargetTables.Add(new Table("item_" + k) { Schema = dst.Database });
                project.ComparisonDefinitions.Add(def);
                ComparisonDataDefinition data = new ComparisonDataDefinition();
                data.SourceConnection = src;
                data.TargetConnection = dst;
                // The data table carries the target's database as its schema.
                data.Tables.Add(new Table("item_" + k) { Schema = dst.Database });
                project.ComparisonDataDefinitions.Add(data);
            }
            // A fixed name, so reruns overwrite. The outputs sit beside it as
            // dbtyp_pairs_schema.sql and dbtyp_pairs_data.sql.
            string path = Path.Combine(Path.GetTempPath(), "dbtyp_pairs.xml");
            project.Save(path);
            return path;
        }

        [Fact]
        public void EachDefinitionReachesItsOwnTargetAndFilesHoldThemAll()
        {
            DBConnectionInfo[] targets;
            string project = WriteTwoPairProject(out targets);
            string output;
            Assert.Equal(0, RunCmd(out output, "-" + project, "-FILE"));
            string schema = File.ReadAllText(Path.ChangeExtension(project, null) + "_schema.sql");
            // Definition 1's script must come before definition 2's. The double space after TABLE
            // is matched literally.
            Assert.True(schema.IndexOf("CREATE TABLE  `extra_1`") >= 0 && schema.IndexOf("CREATE TABLE  `extra_1`") < schema.IndexOf("CREATE TABLE  `extra_2`"), schema);
            string data = File.ReadAllText(Path.ChangeExtension(project, null) + "_data.sql");
            Assert.True(data.IndexOf("DELETE FROM `item_1`") >= 0 && data.IndexOf("DELETE FROM `item_1`") < data.IndexOf("DELETE FROM `item_2`"), data);

            Assert.Equal(0, RunCmd(out output, "-" + project, "-DB"));
            for (int k = 1; k <= 2; k++)
            {
                string rows = "SELECT GROUP_CONCAT(CONCAT(id, name) ORDER BY id) FROM item_" + k;
                Assert.Equal("1src,2new", MariaDb.Scalar(targets[k - 1], rows));
                Assert.Equal("0", MariaDb.Scalar(targets[k - 1], "SELECT COUNT(*) FROM extra_" + k));
            }
        }

        [Fact]
        public void EachFailingStepIsReportedAndTheRunGoesOn()
        {
            DBConnectionInfo src = MariaDb.Create("dbtyp_fail_src", @"CREATE TABLE t (id INT NOT NULL PRIMARY KEY, v INT NOT NULL);
CREATE TABLE d (id INT NOT NULL PRIMARY KEY, name VARCHAR(20)); INSERT INTO d VALUES (1, 'far too long');
CREATE TABLE m (id INT NOT NULL PRIMARY KEY);");
            // t's v changes from VARCHAR holding 'abc' to INT, and d's 'far too long' cannot fit
            // VARCHAR(2). The target's m has a column extra the source lacks. Each case is
            // expected to produce its own message.
            DBConnectionInfo dst = MariaDb.Create("dbtyp_fail_dst", @"CREATE TABLE t (id INT NOT NULL PRIMARY KEY, v VARCHAR(10) NOT NULL); INSERT INTO t VALUES (1, 'abc');
CREATE TABLE d (id INT NOT NULL PRIMARY KEY, name VARCHAR(2));
CREATE TABLE m (id INT NOT NULL PRIMARY KEY, extra INT);");
            Project project = new Project("dbtyp_fail");
            ComparisonDefinition def = new ComparisonDefinition();
            def.SourceConnection = src;
            def.TargetConnection = dst;
            def.CompareTables = true;
            def.SourceTables.Add(new Table("t") { Schema = src.Database });
            def.TargetTables.Add(new Table("t") { Schema = dst.Database });
            project.ComparisonDefinitions.Add(def);
            foreach (string table in new[] { "d", "m" })
            {
                ComparisonDataDefinition data = new ComparisonDataDefinition();
                data.SourceConnection = src;
                data.TargetConnection = dst;
                data.Tables.Add(new Table(table) { Schema = dst.Database });
                project.ComparisonDataDefinitions.Add(data);
            }
            string path = Path.Combine(Path.GetTempPath(), "dbtyp_fail.xml");
            project.Save(path);
            string output;
            // Failures are reported but the exit code stays 0, and all three messages appear in
            // the same run.
            Assert.Equal(0, CmdTests.RunCmd(out output, "-" + path, "-DB"));
            Assert.Contains("Can not synchronize schema: ", output);
            Assert.Contains("Can not synchronize data: ", output);
            Assert.Contains("Can not read source data: ", output);
        }
    }

    public class LicenceTests
    {
        [Fact]
        public void WithoutLicenceFileTheCheckRefusesAndActivationDoesNotPass()
        {
            string before = Environment.CurrentDirectory;
            // A fresh empty folder becomes the current directory, so no licence file is found
            // there. The relative file name below also resolves against this folder.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            try
            {
                LicenseManagement lm = new LicenseManagement();
                LicenseHandling result = lm.SoftwareActivation();
                Assert.False(result.Valid);
                Assert.True(result.Shutdown);

                // Any key writes dbtypsys.lcs, yet the check after it still refuses.
                lm.ActivateLicense("ANY-KEY");
                Assert.True(File.Exists("dbtypsys.lcs"));
                Assert.False(lm.SoftwareActivation().Valid);
            }
            finally
            {
                Environment.CurrentDirectory = before;
            }
        }
    }
}
