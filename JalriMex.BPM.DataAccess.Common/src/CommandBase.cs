/*
 * Abstract contract for a command wrapper: adding parameters, the four execute forms, and copying
 * output values back. It holds the IDbCommand and disposes it.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace JalriMex.BPM.DataAccess.Common
{
    internal abstract class CommandBase : IDisposable
    {
        public abstract void AddParameter(IDataParameter parameter);

        public abstract IDataReader ExecuteReader();

        public abstract int ExecuteNonQuery();

        public abstract object ExecuteScalar();

        public abstract DataTable ExecuteDataTable();

        internal abstract void SetOutputValue(IList<ParameterBase> parameters);

        public IDbCommand Command { get; set; }

        /// <summary>
        /// Virtual so that Command can close its connection before this disposes the command.
        /// </summary>
        public virtual void Dispose()
        {
            if (this.Command != null)
            {
                this.Command.Dispose();
            }
        }
    }
}
