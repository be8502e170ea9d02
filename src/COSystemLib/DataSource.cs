using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace COSystemLib
{
    /// <summary>
    /// The application's database. The application names it once, at its start, with the
    /// provider's factory and a connection string; every query opens its own connection and
    /// closes it again.
    /// </summary>
    public class DataSource
    {
        private readonly DbProviderFactory factory;
        private readonly string connectionString;

        private DataSource(DbProviderFactory factory, string connectionString)
        {
            this.factory = factory;
            this.connectionString = connectionString;
        }

        /// <summary>
        /// The database that business objects query; null until the application names one.
        /// </summary>
        internal static DataSource Current { get; private set; }

        /// <summary>
        /// Names the application's database: SQL Server's client factory in production, or any
        /// other ADO.NET provider's. Business objects created after this call query it.
        /// </summary>
        public static void UseDatabase(DbProviderFactory factory, string connectionString)
        {
            Current = new DataSource(factory, connectionString);
        }

        /// <summary>
        /// Runs one query and loads its rows into the given table. The parameters are given by
        /// name (null: the query takes none).
        /// </summary>
        public void Query(string sql, IDictionary<string, object> parameters, DataTable table)
        {
            using (DbConnection connection = factory.CreateConnection())
            {
                connection.ConnectionString = connectionString;
                connection.Open();
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    if (parameters != null)
                    {
                        foreach (KeyValuePair<string, object> pair in parameters)
                        {
                            DbParameter parameter = command.CreateParameter();
                            parameter.ParameterName = pair.Key;
                            parameter.Value = pair.Value ?? DBNull.Value;
                            command.Parameters.Add(parameter);
                        }
                    }
                    // DataTable.Load reads the command's own reader, so a provider without a
                    // data adapter works too.
                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        table.Load(reader);
                    }
                }
            }
        }
    }
}
