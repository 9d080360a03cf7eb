using System;
using System.Collections.Generic;
using System.Linq;
using IVS.Framework.Data.DataContext;
using Xunit;

// One test changes the connection setting, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IFMS.Handy.DAL.Tests
{
    /// <summary>
    /// The rows a test inserts into the database of the connection setting; disposing deletes
    /// them again by the value of their first column.
    /// </summary>
    internal sealed class TestRows : IDisposable
    {
        private readonly List<(string Table, string Column, object Value)> added = new();

        public TestRows Add(string table, params object[] rows)
        {
            foreach (var row in rows)
            {
                var columns = row.GetType().GetProperties();
                var cmd = new SqlQueryBuilder();
                cmd.AddQuery($"INSERT INTO {table} ({string.Join(", ", columns.Select(c => $"`{c.Name}`"))})"
                    + $" VALUES ({string.Join(", ", columns.Select(c => "@" + c.Name))})");
                foreach (var column in columns) cmd.Parameters.Add("@" + column.Name, column.GetValue(row));
                Assert.Equal(0, DataAccessHelper.ExecuteNoneQuery(cmd, null));
                Track(table, columns[0].Name, columns[0].GetValue(row));
            }
            return this;
        }

        /// <summary>Deletes the rows of table whose column holds value when the test ends.</summary>
        public void Track(string table, string column, object value) => added.Add((table, column, value));

        /// <summary>Reads the rows of table whose column holds value.</summary>
        public static List<T> Select<T>(string table, string column, object value) where T : new()
        {
            var cmd = new SqlQueryBuilder();
            cmd.AddQuery($"SELECT * FROM {table} WHERE `{column}` = @value");
            cmd.Parameters.Add("@value", value);
            Assert.Equal(0, DataAccessHelper.ExecuteQuery(cmd, out List<T> rows));
            return rows;
        }

        public void Dispose()
        {
            foreach (var (table, column, value) in added)
            {
                var cmd = new SqlQueryBuilder();
                cmd.AddQuery($"DELETE FROM {table} WHERE `{column}` = @value");
                cmd.Parameters.Add("@value", value);
                DataAccessHelper.ExecuteNoneQuery(cmd, null);
            }
        }
    }
}
