/*
 * Checks schema and data scripting for SQL Server and Oracle without a live server of those kinds.
 * Table definitions built in memory are scripted for each ScriptMode. DataTables compared through
 * DataCompareTests are turned into insert, update and delete statements by each server's data
 * compare engine, collected from its RowScripted event. Formatting is flattened first so that
 * assertions can match exact text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Common;
using MideNor;
using Xunit;
using Constraint = Common.Constraint;
using ZenlaZa;
using System.Linq;

namespace Tests
{
    public class OtherServerTests
    {
        [Fact]
        public void GetComparedModeCoversTheNinePairs()
        {
            DBServerType S = DBServerType.SQLServer, M = DBServerType.MySql, O = DBServerType.Oracle;
            Assert.Equal(ScriptMode.MSSQL2MSSQL, DatabaseSchema.GetComparedMode(S, S));
            Assert.Equal(ScriptMode.MSSQL2MYSQL, DatabaseSchema.GetComparedMode(S, M));
            Assert.Equal(ScriptMode.MSSQL2ORACLE, DatabaseSchema.GetComparedMode(S, O));
            Assert.Equal(ScriptMode.MYSQL2MSSQL, DatabaseSchema.GetComparedMode(M, S));
            Assert.Equal(ScriptMode.MYSQL2MYSQL, DatabaseSchema.GetComparedMode(M, M));
            Assert.Equal(ScriptMode.MYSQL2ORACLE, DatabaseSchema.GetComparedMode(M, O));
            Assert.Equal(ScriptMode.ORACLE2MSSQL, DatabaseSchema.GetComparedMode(O, S));
            Assert.Equal(ScriptMode.ORACLE2MYSQL, DatabaseSchema.GetComparedMode(O, M));
            Assert.Equal(ScriptMode.ORACLE2ORACLE, DatabaseSchema.GetComparedMode(O, O));
        }

        /// <summary>
        /// Builds orders in memory with a primary key on id and a foreign key from customer_id to
        /// customer.id. Column types are parameters, so one shape serves every dialect.
        /// </summary>
        static Table Orders(string intType, string textType)
        {
            Table table = new Table("orders");
            table.Columns.Add(new Column("id") { DataType = intType, IsNullable = "NO", NumericPrecision = "10", NumericScale = "0" });
            table.Columns.Add(new Column("customer_id") { DataType = intType, IsNullable = "NO", NumericPrecision = "10", NumericScale = "0" });
            table.Columns.Add(new Column("note") { DataType = textType, IsNullable = "YES", CharacterMaximumLength = "50" });
            Constraint pk = new Constraint("pk_orders");
            pk.SetType("PRIMARY KEY");
            pk.Columns.Add(new ConstraintColumn("id"));
            table.Constraints.Add(pk);
            Constraint fk = new Constraint("fk_orders_customer");
            fk.SetType("FOREIGN KEY");
            fk.Columns.Add(new ConstraintColumn("customer_id"));
            fk.ReferencedTableName = "customer";
            fk.ReferencedColumns.Add(new ConstraintColumn("id"));
            table.Constraints.Add(fk);
            return table;
        }

        static string Create(Table table, ScriptMode mode)
        {
            // The table and foreign key scripts are joined and every whitespace run is collapsed
            // to one space, so expected strings need not follow the generator's line breaks.
            string sql = CoreTests.Plain(table.SQLScript(mode, false)) + " " + CoreTests.Plain(table.SQLForeignKeysScript);
            return Regex.Replace(sql, @"\s+", " ");
        }

        [Fact]
        public void TableCreateScriptsUseEachDialectsTypesAndQuoting()
        {
            string mssql = Create(Orders("int", "nvarchar"), ScriptMode.MSSQL2MSSQL);
            Assert.Contains("CREATE TABLE [dbo].[orders] ( [id] int NOT NULL , [customer_id] int NOT NULL , [note] nvarchar(50) NULL", mssql);
            Assert.Contains("CONSTRAINT [pk_orders] PRIMARY KEY ([id])", mssql);
            Assert.Contains("FOREIGN KEY ([customer_id]) REFERENCES customer ([id])", mssql);

            string oracle = Create(Orders("NUMBER", "VARCHAR2"), ScriptMode.ORACLE2ORACLE);
            Assert.Contains("CREATE TABLE \"orders\" ( \"id\" NUMBER(10,0) NOT NULL", oracle);
            Assert.Contains("\"note\" VARCHAR2(50) NULL", oracle);
            Assert.Contains("PRIMARY KEY (\"id\")", oracle);
            Assert.Contains("REFERENCES \"customer\" (\"id\")", oracle);

            string toMssql = Create(Orders("int", "varchar"), ScriptMode.MYSQL2MSSQL);
            Assert.Contains("[id] int NOT NULL", toMssql);
            Assert.Contains("[note] varchar(50) NULL", toMssql);
            Assert.Contains("PRIMARY KEY ([id])", toMssql);

            string toOracle = Create(Orders("int", "nvarchar"), ScriptMode.MSSQL2ORACLE);
            // SQL Server int becomes NUMBER(10) here, while Oracle NUMBER with precision 10 and
            // scale 0 keeps NUMBER(10,0). nvarchar maps to NVARCHAR2.
            Assert.Contains("\"id\" NUMBER(10) NOT NULL", toOracle);
            Assert.Contains("\"note\" NVARCHAR2(50) NULL", toOracle);
            Assert.Contains("REFERENCES \"customer\"", toOracle);
        }

        static List<string> Script(DBServerType server)
        {
            DataCompareTable dst;
            // Row 1 differs only in name, row 2 is only in the source and row 3 only in the
            // target. That gives one update, one insert and one delete. The apostrophe in it's
            // checks that quotes are doubled.
            DataTable source = new DataTable("[s].[item]");
            source.Columns.Add("id", typeof(int));
            source.Columns.Add("name", typeof(string));
            source.Rows.Add(1, "it's");
            source.Rows.Add(2, "new");
            DataTable target = source.Clone();
            target.TableName = "[t].[item]";
            target.Rows.Add(1, "its");
            target.Rows.Add(3, "gone");
            return Script(server, DataCompareTests.Compare(source, target, out dst), dst);
        }

        /// <summary>
        /// The statements the server's data engine scripts for a compared result.
        /// </summary>
        static List<string> Script(DBServerType server, DataSet res, DataCompareTable dst)
        {
            List<string> sql = new List<string>();
            SQLDataCompareEngine engine = SQLDataCompareEngine.GetDataCompareEngine(server);
            // The handler must be attached before ScriptData, since statements are collected only
            // through this event.
            engine.RowScripted += delegate(object sender, RowScriptedEventArgs e) { sql.Add(e.SQL); };
            engine.ScriptData(res, new List<DataCompareTable> { dst });
            return sql;
        }

        /// <summary>
        /// Scripts the update of row 1, keyed by id, whose columns flag, amount and label have
        /// the given types and differ between the sides.
        /// </summary>
        static List<string> ScriptTyped(DBServerType server, string[] types, object[] source, object[] target)
        {
            DataCompareTable src = new DataCompareTable("s", "item", ""), dst = new DataCompareTable("t", "item", "");
            DataTable dtSource = new DataTable("[s].[item]");
            dtSource.Columns.Add("id", typeof(int));
            string[] names = { "flag", "amount", "label" };
            // Both sides get the same id column marked true and the same three typed columns.
            foreach (DataCompareTable t in new[] { src, dst })
                t.Columns.Add(new DataCompareColumn("id", "int", true));
            for (int i = 0; i < names.Length; i++)
            {
                // DataTable column types follow the source values, so each target value must have
                // the same CLR type.
                dtSource.Columns.Add(names[i], source[i].GetType());
                src.Columns.Add(new DataCompareColumn(names[i], types[i], false));
                dst.Columns.Add(new DataCompareColumn(names[i], types[i], false));
            }
            DataTable dtTarget = dtSource.Clone();
            dtTarget.TableName = "[t].[item]";
            // Each row is id 1 followed by the three values.
            dtSource.Rows.Add(new object[] { 1 }.Concat(source).ToArray());
            dtTarget.Rows.Add(new object[] { 1 }.Concat(target).ToArray());
            return Script(server, DataCompareTests.Compare(dtSource, dtTarget, src, dst), dst);
        }

        [Fact]
        public void SqlServerAndOracleEnginesScriptInsertUpdateDelete()
        {
            List<string> mssql = Script(DBServerType.SQLServer);
            Assert.Contains("DELETE FROM [t].[item] WHERE [id] = 3 ;", mssql);
            Assert.Contains("UPDATE [t].[item] SET [name] = 'it''s' WHERE [id] = 1 ;", mssql);
            Assert.Contains("INSERT INTO [t].[item] ([id],[name]) VALUES (2,'new');", mssql);

            List<string> oracle = Script(DBServerType.Oracle);
            Assert.Contains("DELETE FROM item WHERE id = 3 ;", oracle);
            Assert.Contains("UPDATE item SET name = 'it''s' WHERE id = 1 ;", oracle);
            Assert.Contains("INSERT INTO item (id,name) VALUES (2,'new');", oracle);

            // Each type is written as its server's literal, whatever the culture.
            DataCompareTests.InCommaCulture(() =>
            {
                // Under the comma culture, true becomes 1, 1.5m stays 1.5 with a dot, and nvarchar
                // text gets the N prefix.
                Assert.Contains("UPDATE [t].[item] SET [flag] = 1,[amount] = 1.5,[label] = N'\u03a9' WHERE [id] = 1 ;",
                    ScriptTyped(DBServerType.SQLServer, new[] { "bit", "decimal", "nvarchar" }, new object[] { true, 1.5m, "\u03a9" }, new object[] { false, 2m, "x" }));
                // The Oracle timestamp is written with seven fractional digits and the blob as
                // hex, so byte 10 becomes HEXTORAW('0A').
                Assert.Contains("UPDATE item SET flag = TO_TIMESTAMP('2020-01-02 03:04:05.0000000', 'YYYY-MM-DD HH24:MI:SS.FF7'),amount = 1.5,label = HEXTORAW('0A') WHERE id = 1 ;",
                    ScriptTyped(DBServerType.Oracle, new[] { "timestamp", "number", "blob" }, new object[] { new DateTime(2020, 1, 2, 3, 4, 5), 1.5m, new byte[] { 10 } }, new object[] { DateTime.MinValue, 2m, new byte[] { 11 } }));
            });

            DataCompareTable item = DataCompareTests.Mapped("shop");
            // The SQL Server query brackets schema, table and column names, while the Oracle query
            // leaves them bare.
            Assert.Equal("SELECT [id], [name] FROM [shop].[item]", SQLQueryGeneratorFactory.GetSQLQueryGenerator(DBServerType.SQLServer).GenerateQueries(new List<DataCompareTable> { item })[0].Query);
            Assert.Equal("SELECT id, name FROM shop.item", SQLQueryGeneratorFactory.GetSQLQueryGenerator(DBServerType.Oracle).GenerateQueries(new List<DataCompareTable> { item })[0].Query);
        }
    }
}
