/*
 * Integration tests that build a MySQL-type database from a DDL script, read it back through
 * SchemaFactory and DatabaseSchema, and check the tables, columns, types, constraints, indexes,
 * views and identity flag it reports. The Compare flags are set before Initialize, after which the
 * collections are populated. A second test checks that CanConnect returns an empty string on
 * success and an error text on failure.
 */
using System.Linq;
using Common;
using MideNor;
using VALRETECFactory;
using Xunit;

namespace Tests
{
    public class ReaderTests
    {
        /// <summary>
        /// SchemaCompareTests.Source appends to this script, so changing it also changes the
        /// expectations of the comparison tests.
        /// </summary>
        internal const string ShopSchema = @"
CREATE TABLE customer (id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, name VARCHAR(40) NOT NULL);
CREATE TABLE orders (id INT NOT NULL PRIMARY KEY, customer_id INT NOT NULL, total DECIMAL(10,2) NULL,
  CONSTRAINT fk_orders_customer FOREIGN KEY (customer_id) REFERENCES customer (id));
CREATE INDEX ix_orders_total ON orders (total);
CREATE VIEW big_orders AS SELECT id, total FROM orders WHERE total > 100;";

        [Fact]
        public void MySqlSchemaReadsTablesViewsColumnsConstraintsAndIndexes()
        {
            DBConnectionInfo info = MariaDb.Create("dbtyp_reader", ShopSchema);
            DatabaseSchema db = new SchemaFactory().GetDatabaseSchema(info);
            db.CompareTables = true;
            db.CompareViews = true;
            db.CompareIndexes = true;
            db.Initialize();

            Assert.Equal(new[] { "customer", "orders" }, db.Tables.Select(t => t.Name).OrderBy(n => n).ToArray());
            Table orders = db.Tables.Single(t => t.Name == "orders");
            // Columns keep their declaration order, which is why index 2 below is "total".
            Assert.Equal(new[] { "id", "customer_id", "total" }, orders.Columns.Select(c => c.Name).ToArray());
            // DECIMAL(10,2) in the script comes back in lowercase as the column type.
            Assert.Equal("decimal(10,2)", orders.Columns[2].ColumnType);
            Constraint fk = orders.Constraints.Single(c => c.Type == ConstraintType.FOREIGN_KEY);
            Assert.Equal("fk_orders_customer", fk.Name);
            Assert.Equal("customer", fk.ReferencedTableName);
            Assert.Equal("customer_id", fk.Columns[0].Name);
            Assert.Equal("id", orders.Constraints.Single(c => c.Type == ConstraintType.PRIMARY_KEY).Columns[0].Name);
            Assert.Contains(orders.Indexes, i => i.Name == "ix_orders_total");
            Assert.Equal("big_orders", db.Views.Single().Name);
            // The first column of customer is id, which is declared AUTO_INCREMENT.
            Assert.True(db.Tables.Single(t => t.Name == "customer").Columns[0].IsIdentity);
        }

        [Fact]
        public void CanConnectAnswersEmptyOrTheError()
        {
            DBConnectionInfo info = MariaDb.Create("dbtyp_connect", null);
            // An empty string means the connection succeeded.
            Assert.Equal(string.Empty, SchemaFactory.CanConnect(info));
            // This relies on the connection string containing "Password=dbtyp". Otherwise Replace
            // changes nothing, the connection succeeds, and the assertions below fail.
            DBConnectionInfo wrong = new DBConnectionInfo(DBServerType.MySql, info.connectionString.Replace("Password=dbtyp", "Password=wrong"));
            string error = SchemaFactory.CanConnect(wrong);
            Assert.StartsWith("Can not connect to database.", error);
            Assert.Contains("Access denied", error);
        }
    }
}
