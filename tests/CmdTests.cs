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
            TextWriter console = Console.Out;
            StringWriter capture = new StringWriter();
            Console.SetOut(capture);
            try
            {
                return (int)typeof(DBTYPCmd.ProjectHandler).Assembly.EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetOut(console);
                output = capture.ToString();
            }
        }

        [Fact]
        public void ArgumentChecksAnswerWithMessageAndExitCodeOne()
        {
            string output;
            string project = Path.GetTempFileName();
            Assert.Equal(1, RunCmd(out output));
            Assert.Contains("Wrong number of parameters.", output);
            Assert.Equal(1, RunCmd(out output, "-" + project, "-FILE", "-DB"));
            Assert.Contains("Wrong number of parameters.", output);
            Assert.Equal(1, RunCmd(out output, project));
            Assert.Contains("Parameters delimiters missing.", output);
            Assert.Equal(1, RunCmd(out output, "-" + project, "FILE"));
            Assert.Contains("Parameters delimiters missing.", output);
            Assert.Equal(1, RunCmd(out output, "-" + project + ".missing"));
            Assert.Contains("Specified project file is missing.", output);
            Assert.Equal(1, RunCmd(out output, "-" + project, "-SYNC"));
            Assert.Contains("Specified command is not valid.", output);
        }

        [Fact]
        public void UnreadableProjectIsReportedAndLogged()
        {
            string project = Path.GetTempFileName();
            File.WriteAllText(project, "<notAProject/>");
            string logFolder = Path.Combine(Path.GetDirectoryName(typeof(DBTYPCmd.ProjectHandler).Assembly.Location), "log");
            DateTime start = DateTime.Now.AddSeconds(-1);
            string output;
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
            Assert.Equal("src", back.SourceConnection.Database);
            Assert.True(back.CompareTables);
            Assert.False(back.CompareViews);
            Assert.False(back.SourceTables[0].Compare);
            Assert.Equal("big_orders", back.SourceViews[0].Name);
            Assert.Equal("touch", back.SourceStoredProcedures[0].Name);
            Assert.Equal("total", back.TargetFunctions[0].Name);
            Table backCustomer = loaded.ComparisonDataDefinitions[0].Tables[0];
            Assert.True(backCustomer.Columns[0].IsDataComparisonKey);
            Assert.False(backCustomer.Columns[1].Compare);
        }
    }

    public class LicenceTests
    {
        [Fact]
        public void WithoutLicenceFileTheCheckRefusesAndActivationDoesNotPass()
        {
            string before = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            try
            {
                LicenseManagement lm = new LicenseManagement();
                LicenseHandling result = lm.SoftwareActivation();
                Assert.False(result.Valid);
                Assert.True(result.Shutdown);

                LicenseHandling activation = lm.ActivateLicense("ANY-KEY");
                Assert.Equal(BrameLix.LMS.ResponseCommand.SHUTDOWN, activation.LicensingResponse.ResponseCommand);
                Assert.Null(activation.LicensingResponse.License);
                Assert.False(lm.SoftwareActivation().Valid);
            }
            finally
            {
                Environment.CurrentDirectory = before;
            }
        }
    }
}
