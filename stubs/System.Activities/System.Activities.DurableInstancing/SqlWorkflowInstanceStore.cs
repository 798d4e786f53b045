// Stand-in for the .NET Framework's System.Activities.DurableInstancing, which Mono lacks (see
// System.Activities/Activities.cs). SqlWorkflowInstanceStore keeps each persisted workflow instance as
// one XML file, <instance id>.xml, in the folder that the connection string's "Data Source" names
// (relative to the program's folder), e.g. EngineConnectionString = "Data Source=WorkflowInstances".
// Instances are locked within the process while a WorkflowApplication holds them.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Runtime.DurableInstancing;
using System.Threading;
using System.Xml.Linq;

namespace System.Activities.DurableInstancing
{
    public enum InstanceCompletionAction { DeleteNothing = 0, DeleteAll = 1 }

    public sealed class SqlWorkflowInstanceStore : InstanceStore, IWorkflowStateStore
    {
        static readonly HashSet<string> locked = new HashSet<string>();

        public SqlWorkflowInstanceStore() { }
        public SqlWorkflowInstanceStore(string connectionString) { ConnectionString = connectionString; }

        public string ConnectionString { get; set; }
        public InstanceCompletionAction InstanceCompletionAction { get; set; }

        /// <summary>Answers CreateWorkflowOwnerCommand with a new owner; the store has no other commands.</summary>
        protected internal override bool TryCommand(InstancePersistenceContext context, InstancePersistenceCommand command, TimeSpan timeout)
        {
            if (!(command is CreateWorkflowOwnerCommand)) return false;
            context.BindInstanceOwner(Guid.NewGuid(), Guid.NewGuid());
            return true;
        }

        string PathOf(Guid id)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
            var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, (string)builder["Data Source"]);
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, id.ToString("D") + ".xml");
        }

        void IWorkflowStateStore.Lock(Guid id)
        {
            var path = PathOf(id);
            var until = DateTime.UtcNow.AddSeconds(30);
            lock (locked)
            {
                while (locked.Contains(path))
                {
                    var left = until - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero || !Monitor.Wait(locked, left)) throw new TimeoutException("The workflow instance " + id + " is in use.");
                }
                locked.Add(path);
            }
        }

        XElement IWorkflowStateStore.Load(Guid id)
        {
            ((IWorkflowStateStore)this).Lock(id);
            var path = PathOf(id);
            if (File.Exists(path)) return XElement.Load(path);
            ((IWorkflowStateStore)this).Release(id);
            throw new InstanceNotReadyException("The workflow instance " + id + " is not in the store.");
        }

        void IWorkflowStateStore.Save(Guid id, XElement state) { state.Save(PathOf(id)); }

        void IWorkflowStateStore.Complete(Guid id)
        {
            if (InstanceCompletionAction == InstanceCompletionAction.DeleteAll) File.Delete(PathOf(id));
        }

        void IWorkflowStateStore.Release(Guid id)
        {
            lock (locked)
            {
                locked.Remove(PathOf(id));
                Monitor.PulseAll(locked);
            }
        }
    }
}
