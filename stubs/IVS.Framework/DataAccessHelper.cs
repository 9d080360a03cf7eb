// Stand-in for the maker's data framework IVS.Framework: runs a builder's SQL on MariaDB/MySQL
// through MySqlConnector. The connection string comes from the environment variable IFMS_HANDY_DB;
// its default is the database that db/start.sh makes on this machine.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Reflection;
using IVS.Framework.Core;
using MySqlConnector;

namespace IVS.Framework.Data.DataContext
{
    public static class DataAccessHelper
    {
        private const string DefaultConnection = "Server=localhost;Port=3306;Database=ifms_handy;User ID=ifms;Password=ifms";

        private static MySqlConnection Open()
        {
            var connection = new MySqlConnection(Environment.GetEnvironmentVariable("IFMS_HANDY_DB") ?? DefaultConnection);
            connection.Open();
            return connection;
        }

        private static MySqlCommand Command(SqlQueryBuilder builder, MySqlConnection connection, MySqlTransaction transaction)
        {
            var command = new MySqlCommand(builder.Text, connection, transaction);
            foreach (var parameter in builder.Parameters)
                command.Parameters.AddWithValue(parameter.Key, parameter.Value ?? DBNull.Value);
            return command;
        }

        /// <summary>Maps each result column onto the property of T with that name.</summary>
        public static int ExecuteQuery<T>(SqlQueryBuilder builder, out List<T> list) where T : new()
        {
            list = null;
            var rows = new List<T>();
            using (var connection = Open())
            using (var command = Command(builder, connection, null))
            using (var reader = command.ExecuteReader())
            {
                var properties = new PropertyInfo[reader.FieldCount];
                for (int i = 0; i < reader.FieldCount; i++)
                    properties[i] = typeof(T).GetProperty(reader.GetName(i),
                        BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                while (reader.Read())
                {
                    var row = new T();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        if (properties[i] == null || reader.IsDBNull(i)) continue;
                        Type type = Nullable.GetUnderlyingType(properties[i].PropertyType) ?? properties[i].PropertyType;
                        properties[i].SetValue(row, Convert.ChangeType(reader.GetValue(i), type));
                    }
                    rows.Add(row);
                }
            }
            list = rows;
            return ResponseCode.SUCCESS;
        }

        /// <summary>Runs a statement, on the transaction's connection when one is given.</summary>
        public static int ExecuteNoneQuery(SqlQueryBuilder builder, DbTransaction transaction)
        {
            var mySqlTransaction = transaction as MySqlTransaction;
            using var ownConnection = mySqlTransaction == null ? Open() : null;
            using var command = Command(builder, mySqlTransaction?.Connection ?? ownConnection, mySqlTransaction);
            command.ExecuteNonQuery();
            return ResponseCode.SUCCESS;
        }

        /// <summary>The code for a failed call: the server's error number, else -1.</summary>
        public static int ProcessDbException(Exception ex) =>
            ex is MySqlException { Number: > 0 } mySqlException ? mySqlException.Number : -1;
    }
}
