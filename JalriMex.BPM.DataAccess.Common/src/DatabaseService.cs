/*
 * Static entry point that runs stored procedures against the configured database. Each call builds
 * a fresh Command through CreateCommand. That step trims the procedure name, turns the caller's
 * ParameterBase list into provider parameters, and adds NULL for any declared parameter the caller
 * left out. The call then executes, disposes the command, and copies output values back into the
 * same list. Reader results are mapped row by row onto new objects whose public properties match
 * the column names. ExecuteTransaction instead reuses one connection, command and transaction for
 * a whole batch of procedures.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace JalriMex.BPM.DataAccess.Common
{
    public class DatabaseService
    {
        public static IList<T> ExecuteReader<T>(string cmdText) where T : new()
        {
            return DatabaseService.ExecuteReader<T>(cmdText, null);
        }

        public static IList<T> ExecuteReader<T>(string cmdText, IList<ParameterBase> parameters) where T : new()
        {
            IList<T> resultList = new List<T>();
            CommandBase cmd = CreateCommand(cmdText, parameters);

            using (IDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Reference types get a new instance for each row; for a value type,
                    // default(T) is not null, so default(T) itself is used.
                    T result = default(T) == null ? new T() : default(T);
                    ConvertToObject<T>(reader, result);
                    resultList.Add(result);
                }
            }

            cmd.Dispose();
            // Output values are copied only after the using block has closed the reader, since
            // output parameters are generally filled only once the reader is closed. With a null
            // list nothing is copied.
            cmd.SetOutputValue(parameters);

            return resultList;
        }

        public static IList<T> ExecuteSecondResultReader<T>(string cmdText, IList<ParameterBase> parameters) where T : new()
        {
            IList<T> resultList = new List<T>();
            CommandBase cmd = CreateCommand(cmdText, parameters);

            using (IDataReader reader = cmd.ExecuteReader())
            {
                // NextResult moves past the first result set before any Read, so that set is
                // skipped. Rows from every later set are appended to one list, so a procedure that
                // returns a single set yields an empty list.
                while (reader.NextResult())
                {
                    while (reader.Read())
                    {
                        T result = default(T) == null ? new T() : default(T);
                        ConvertToObject<T>(reader, result);
                        resultList.Add(result);
                    }
                }
            }

            cmd.Dispose();
            cmd.SetOutputValue(parameters);

            return resultList;
        }

        public static int ExecuteNonQuery(string cmdText)
        {
            return DatabaseService.ExecuteNonQuery(cmdText, null);
        }

        public static DataTable ExecuteDataTable(string cmdText, IList<ParameterBase> parameters)
        {
            CommandBase cmd = CreateCommand(cmdText, parameters);

            DataTable table = cmd.ExecuteDataTable();
            cmd.Dispose();

            return table;
        }

        public static int ExecuteNonQuery(string cmdText, IList<ParameterBase> parameters)
        {
            int result = -1;
            CommandBase cmd = CreateCommand(cmdText, parameters);

            result = cmd.ExecuteNonQuery();

            cmd.Dispose();
            cmd.SetOutputValue(parameters);

            return result;
        }

        public static object ExecuteScalar(string cmdText)
        {
            return ExecuteScalar(cmdText, null);
        }

        public static object ExecuteScalar(string cmdText, IList<ParameterBase> parameters)
        {
            object result = null;

            CommandBase cmd = CreateCommand(cmdText, parameters);

            result = cmd.ExecuteScalar();

            cmd.Dispose();
            cmd.SetOutputValue(parameters);

            return result;
        }

        /// <summary>
        /// Each key is a procedure name and each value is its parameters. They run in list order on
        /// one connection within one transaction. The method returns true after the commit; any
        /// failure rolls back and rethrows instead of returning. Output values are not copied back
        /// on this path.
        /// </summary>
        public static bool ExecuteTransaction(IList<KeyValuePair<string, IList<ParameterBase>>> cmds)
        {
            bool isCommit = true;
            string connString = ConfigurationManager.ConnectionStrings["defaultConnectionString"].ConnectionString;
            using (DbConnection conn = Command.Factory.CreateConnection())
            {
                conn.ConnectionString = connString;
                conn.Open();
                var cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Connection = conn;
                var transaction = conn.BeginTransaction();
                cmd.Transaction = transaction;

                try
                {
                    foreach (var kvp in cmds)
                    {
                        // Parameters are cleared and rebuilt for each procedure since one
                        // command is reused.
                        cmd.CommandText = TrimName(kvp.Key);
                        // The first time a procedure is seen, the lookup of its declared
                        // parameters inside this call runs on its own connection, outside the
                        // transaction.
                        CreateCommand(cmd, kvp.Value);
                        cmd.ExecuteNonQuery();
                    }

                    transaction.Commit();
                }
                catch (Exception)
                {
                    try
                    {
                        // Rollback sits in try/finally so isCommit is cleared even if Rollback
                        // throws. In that case Rollback's exception, not the original one, leaves
                        // the method.
                        transaction.Rollback();
                    }
                    finally
                    {
                        isCommit = false;
                    }

                    throw;
                }
            }

            return isCommit;
        }

        private static void CreateCommand(DbCommand cmd, IList<ParameterBase> parameters)
        {
            cmd.Parameters.Clear();
            if (parameters != null && parameters.Count > 0)
            {
                DbParameter parameter;

                foreach (var p in parameters)
                {
                    parameter = cmd.CreateParameter();
                    parameter.ParameterName = TrimName(p.Name);
                    // A null Value becomes DBNull.Value, the form ADO.NET uses for SQL NULL.
                    parameter.Value = p.Value ?? DBNull.Value;
                    parameter.Direction = ParameterBase.ConvertDirection(p.Direction);

                    // 输出参数类型为字符型时，需对参数设置长度
                    switch (parameter.Direction)
                    {
                        case ParameterDirection.Output:
                            // An Output parameter has no value to measure, so it gets a fixed size
                            // of 200.
                            parameter.Size = 200;
                            break;
                        case ParameterDirection.InputOutput:
                            // InputOutput size is the current value's text length when longer
                            // than 200, otherwise 200; a null value gets 200.
                            parameter.Size = p.Value == null ? 200 : Math.Max(200, p.Value.ToString().Length);
                            break;
                    }

                    cmd.Parameters.Add(parameter);
                }
            }

            AddLeftOutParameters(cmd, parameters);
        }

        private static CommandBase CreateCommand(string cmdText, IList<ParameterBase> parameters)
        {
            // The single-argument constructor fixes the command type to stored procedure.
            CommandBase cmd = new Command(TrimName(cmdText));

            if (parameters != null && parameters.Count > 0)
            {
                IDataParameter parameter;
                foreach (var p in parameters)
                {
                    parameter = cmd.Command.CreateParameter();
                    parameter.ParameterName = TrimName(p.Name);
                    parameter.Value = p.Value ?? DBNull.Value;
                    parameter.Direction = ParameterBase.ConvertDirection(p.Direction);

                    // 输出参数类型为字符型时，需对参数设置长度
                    if (parameter.Direction == ParameterDirection.Output)
                    {
                        // IDataParameter declares no Size, so Size is set by reflection on the
                        // provider's own parameter type. Only Output parameters get a size on this
                        // path, and a type without a public Size property is left as is.
                        Type pt = parameter.GetType();
                        PropertyInfo pi = pt.GetProperty("Size", BindingFlags.Instance | BindingFlags.Public);
                        if (pi != null)
                        {
                            pi.SetValue(parameter, 200, null);
                        }
                    }

                    cmd.AddParameter(parameter);
                }
            }

            AddLeftOutParameters(cmd.Command, parameters);
            return cmd;
        }

        /// <summary>
        /// Procedure and parameter names are trimmed, with [ ] and a leading dbo. dropped.
        /// </summary>
        private static string TrimName(string name)
        {
            // Example: " [dbo].[GetUser] " becomes "dbo.GetUser" and then "GetUser". The prefix
            // check ignores case, and only one leading dbo. is removed.
            name = name.Trim().Replace("[", "").Replace("]", "");
            return name.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase) ? name.Substring(4) : name;
        }

        /// <summary>
        /// Declared parameter names for each procedure, keyed case-insensitively by the trimmed
        /// command text. An entry is filled on first use and kept for the life of the process, so a
        /// changed procedure signature is seen only after a restart.
        /// </summary>
        private static readonly ConcurrentDictionary<string, string[]> declaredParameters = new ConcurrentDictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// MariaDB procedures have no parameter defaults: each declared parameter that the caller
        /// left out is sent as NULL. The declared names are read once per procedure.
        /// </summary>
        private static void AddLeftOutParameters(IDbCommand cmd, IList<ParameterBase> parameters)
        {
            // When threads race on a new procedure, GetOrAdd may run the lookup more than once,
            // but only one array is kept.
            string[] declared = declaredParameters.GetOrAdd(cmd.CommandText, procedure =>
            {
                // Built with Command directly rather than CreateCommand, so this lookup does not
                // recurse into AddLeftOutParameters. Rows that carry no name are dropped, and a
                // procedure with no declared parameters caches an empty array.
                using (CommandBase query = new Command("SELECT PARAMETER_NAME FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = DATABASE() AND SPECIFIC_NAME = @name AND PARAMETER_NAME IS NOT NULL", CommandType.Text))
                {
                    IDataParameter name = query.Command.CreateParameter();
                    name.ParameterName = "@name";
                    name.Value = procedure;
                    query.AddParameter(name);
                    var names = new List<string>();
                    using (IDataReader reader = query.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            names.Add(reader.GetString(0));
                        }
                    }

                    return names.ToArray();
                }
            });

            foreach (string name in declared)
            {
                // A caller's name matches after TrimName and removal of a leading @, ignoring
                // case, so "@UserId" covers a declared "userid". A declared "status" with no match
                // is appended as "@status" = NULL, after the caller's parameters.
                if (parameters == null || !parameters.Any(p => string.Equals(TrimName(p.Name).TrimStart('@'), name, StringComparison.OrdinalIgnoreCase)))
                {
                    IDataParameter parameter = cmd.CreateParameter();
                    parameter.ParameterName = "@" + name;
                    parameter.Value = DBNull.Value;
                    cmd.Parameters.Add(parameter);
                }
            }
        }

        private static void ConvertToObject<T>(IDataReader reader, T ins)
        {
            Type insType = ins.GetType();

            for (int i = 0; i < reader.FieldCount; ++i)
            {
                // DBNull columns are skipped, so the property keeps the value the constructor gave
                // it. Columns with no matching public instance property are also ignored.
                if (reader[i] != DBNull.Value)
                {
                    string propertyName = reader.GetName(i);
                    // 使用忽略属性名大小写的方式进行属性获取，
                    PropertyInfo pi = insType.GetProperty(propertyName, BindingFlags.SetProperty | BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
                    if (pi != null)
                    {
                        // Nullable properties take their underlying type's values.
                        Type type = Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType;
                        if (type.IsEnum)
                        {
                            Type enumType = type.Module.GetType(type.FullName);
                            // Enum.Parse accepts the column's text as either a member name or a
                            // number, so "2" and "Active" both work; text that is neither throws.
                            object o = Enum.Parse(enumType, reader.GetValue(i).ToString());
                            pi.SetValue(ins, o, null);
                        }
                        else
                        {
                            // A column whose type differs from the property's (BIGINT for int,
                            // TINYINT for bool) is converted to it.
                            object value = reader[i];
                            // Convert.ChangeType throws when the value does not fit; for example,
                            // a BIGINT of 3000000000 for an int property raises OverflowException.
                            pi.SetValue(ins, type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type), null);
                        }
                    }
                }
            }
        }
    }
}
