/*
 * Backs the "Database" collection: xUnit creates one instance before the collection's first test
 * and disposes it after the last. The constructor drops any database left at the path, creates an
 * empty one, and runs the schema script from the output's Database folder. Execute runs a single
 * statement with positional parameters. Dispose drops the database.
 */
using System;
using System.Configuration;
using System.IO;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Isql;
using Xunit;

namespace ZeusPOSDisplay.Tests
{
    /// <summary>
    /// Makes the database that FireBirdCon names anew from ZeusPOS.sql, and drops it at the end.
    /// </summary>
    public class DatabaseFixture : IDisposable
    {
        /// <summary>
        /// The same key the code under test reads, so tests and code use one database.
        /// </summary>
        public static readonly string ConnectionString = ConfigurationManager.AppSettings["FireBirdCon"];

        public string DatabasePath => new FbConnectionStringBuilder(ConnectionString).Database;

        public DatabaseFixture()
        {
            // Dropping a leftover database first means each run starts from the schema alone.
            if (File.Exists(DatabasePath))
            {
                FbConnection.DropDatabase(ConnectionString);
            }
            FbConnection.CreateDatabase(ConnectionString);

            var script = new FbScript(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "ZeusPOS.sql")));
            script.Parse();
            using (var connection = new FbConnection(ConnectionString))
            {
                // Runs the statements parsed from ZeusPOS.sql, in order, on this connection.
                var batch = new FbBatchExecution(connection);
                batch.AppendSqlStatements(script);
                batch.Execute();
            }
        }

        public void Execute(string sql, params object[] values)
        {
            using (var connection = new FbConnection(ConnectionString))
            using (var command = new FbCommand(sql, connection))
            {
                connection.Open();
                for (int i = 0; i < values.Length; i++)
                {
                    // The i-th value binds to @pi, so a statement's placeholders must run @p0, @p1
                    // and so on, matching the number of values.
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                }
                command.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            // Pooled connections would keep the database in use, so clearing the pools lets the
            // drop succeed.
            FbConnection.ClearAllPools();
            FbConnection.DropDatabase(ConnectionString);
        }
    }

    /// <summary>
    /// Ties the name "Database" to the fixture, so every class marked with it shares one instance.
    /// </summary>
    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
