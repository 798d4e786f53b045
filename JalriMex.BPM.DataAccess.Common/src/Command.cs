/*
 * Wraps one ADO.NET command and its own connection, both built from the provider and connection
 * string of the "defaultConnectionString" entry. A constructor checks the command text, creates a
 * closed connection and the command, and attaches any parameters. Each Execute method opens the
 * connection itself. ExecuteNonQuery and ExecuteScalar close it again on success or failure,
 * ExecuteReader leaves closing to the returned reader, and Dispose closes anything still open
 * before the base disposes the command. SetOutputValue, called after execution, copies output
 * values back into the caller's parameter list.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace JalriMex.BPM.DataAccess.Common
{
    /// <summary>
    /// Each instance opens its own connection from the "defaultConnectionString" entry; it holds
    /// no shared connection or transaction.
    /// </summary>
    internal class Command : CommandBase
    {
        /// <summary>
        /// The provider named by providerName of the "defaultConnectionString" entry.
        /// </summary>
        internal static DbProviderFactory Factory
        {
            // Looked up on every access rather than cached; DatabaseService and DefaultParameter
            // also create connections and parameters through it.
            get { return DbProviderFactories.GetFactory(ConfigurationManager.ConnectionStrings["defaultConnectionString"].ProviderName); }
        }

        /// <summary>
        /// Created closed in InitCommand and owned by this instance. Each Execute method opens it,
        /// so an instance runs one execution at a time, and calling Open on a connection that is
        /// already open fails.
        /// </summary>
        private DbConnection connection;

        /// <summary>
        /// Both shorter constructors default the command type to stored procedure.
        /// </summary>
        public Command(string cmdText)
            : this(cmdText, CommandType.StoredProcedure)
        {
        }

        public Command(string cmdText, IDataParameter[] parameters)
            : this(cmdText, parameters, CommandType.StoredProcedure)
        {
        }

        public Command(string cmdText, CommandType commandType)
        {
            if (string.IsNullOrWhiteSpace(cmdText))
            {
                throw new ArgumentException("commandName is null or empty");
            }

            this.InitCommand(cmdText, commandType);
        }

        public Command(string cmdText, IDataParameter[] parameters, CommandType commandType)
        {
            if (string.IsNullOrWhiteSpace(cmdText))
            {
                throw new ArgumentException("commandName is null or empty");
            }

            if (parameters == null)
            {
                throw new ArgumentException("parameters is null");
            }

            this.InitCommand(cmdText, commandType);
            foreach (IDataParameter parameter in parameters)
            {
                this.AddParameter(parameter);
            }
        }

        private void InitCommand(string cmdText, CommandType commandType)
        {
            string connString = ConfigurationManager.ConnectionStrings["defaultConnectionString"].ConnectionString;
            if (string.IsNullOrWhiteSpace(connString))
            {
                throw new ArgumentNullException("database connection string is not available");
            }

            // The connection is only created here; it is opened later by an Execute method.
            this.connection = Factory.CreateConnection();
            this.connection.ConnectionString = connString;

            this.Command = this.connection.CreateCommand();
            this.Command.CommandText = cmdText;
            // Every command built here gets a 300-second timeout.
            this.Command.CommandTimeout = 300;
            this.Command.CommandType = commandType;
        }

        public override void AddParameter(System.Data.IDataParameter parameter)
        {
            this.Command.Parameters.Add(parameter);
        }

        public override IDataReader ExecuteReader()
        {
            try
            {
                this.connection.Open();
                // With CommandBehavior.CloseConnection, closing the returned reader also closes
                // the connection, so the caller must dispose the reader. A failure after Open
                // leaves the connection open until Dispose.
                return this.Command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                throw;
            }
        }

        public override int ExecuteNonQuery()
        {
            try
            {
                this.connection.Open();
                return this.Command.ExecuteNonQuery();
            }
            catch
            {
                throw;
            }
            finally
            {
                // Runs on both success and failure, so the connection is closed again and the
                // instance can execute another time.
                if (this.connection.State == ConnectionState.Open)
                {
                    this.connection.Close();
                }
            }
        }

        public override object ExecuteScalar()
        {
            try
            {
                this.connection.Open();
                return this.Command.ExecuteScalar();
            }
            catch
            {
                throw;
            }
            finally
            {
                if (this.connection.State == ConnectionState.Open)
                {
                    this.connection.Close();
                }
            }
        }

        /// <summary>
        /// The data adapter opens and closes the connection itself when it finds it closed.
        /// </summary>
        public override DataTable ExecuteDataTable()
        {
            DbDataAdapter sda = Factory.CreateDataAdapter();
            // The cast holds because the command came from DbConnection.CreateCommand, which
            // returns a DbCommand.
            sda.SelectCommand = (DbCommand)this.Command;
            DataSet ds = new DataSet();
            sda.Fill(ds, "table1");

            // Only the first result set is returned; later ones are filled but dropped, and an
            // empty DataTable of the same name stands in when none came back.
            if (ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }

            return new DataTable("table1");
        }

        internal override void SetOutputValue(IList<ParameterBase> parameters)
        {
            if (parameters != null && parameters.Count > 0)
            {
                foreach (var parameter in parameters)
                {
                    // Output, InputOutput and ReturnValue parameters are all copied. Each is
                    // looked up by name in the command's collection, so parameter.Name must equal
                    // the name the parameter was added under. A null or empty list does nothing.
                    if (parameter.Direction != Direction.Input)
                    {
                        parameter.Value = ((IDataParameter)this.Command.Parameters[parameter.Name]).Value;
                    }
                }
            }
        }

        public override void Dispose()
        {
            // The connection may still be open here, for example after ExecuteReader while its
            // reader is open, or after a failure.
            if (this.connection != null && this.connection.State == ConnectionState.Open)
            {
                this.connection.Close();
            }

            base.Dispose();
        }
    }
}
