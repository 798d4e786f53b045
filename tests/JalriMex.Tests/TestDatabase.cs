using System;
using System.Configuration;
using System.Data.Common;
using System.IO;

namespace JalriMex.Tests
{
    /// <summary>
    /// Runs the tests' own SQL (tables, procedures, rows) on the database of defaultConnectionString.
    /// </summary>
    internal static class TestDatabase
    {
        /// <summary>
        /// The values are bound as @p0, @p1, …
        /// </summary>
        public static void Execute(string sql, params object[] values)
        {
            var setting = ConfigurationManager.ConnectionStrings["defaultConnectionString"];
            using (DbConnection conn = DbProviderFactories.GetFactory(setting.ProviderName).CreateConnection())
            {
                conn.ConnectionString = setting.ConnectionString;
                conn.Open();
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandText = sql;
                for (int i = 0; i < values.Length; i++)
                {
                    DbParameter p = cmd.CreateParameter();
                    p.ParameterName = "@p" + i;
                    p.Value = values[i];
                    cmd.Parameters.Add(p);
                }
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// A file beside the test assembly, sent as one command (no DELIMITER lines).
        /// </summary>
        public static void ExecuteFile(string name)
        {
            Execute(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name)));
        }
    }
}
