// Stand-in for System.Activities (see Activities.cs): the host. Run, ResumeBookmark and Cancel hand the
// work to a thread-pool thread and return; the handlers run on that thread. When the work runs out the
// instance is idle (Idle, then PersistableIdle: Unload saves it to the store and unloads it) or complete
// (Completed, the store entry removed with DeleteAll, then Unloaded). The store lock taken by Run or Load
// is held until the instance unloads, aborts or completes; a Load of a locked instance waits for it.
using System.Activities.Hosting;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.DurableInstancing;
using System.Threading;
using System.Xml.Linq;

namespace System.Activities.Hosting
{
    public abstract class WorkflowInstance
    {
        protected WorkflowInstance(Activity workflowDefinition) { WorkflowDefinition = workflowDefinition; }
        public abstract Guid Id { get; }
        public Activity WorkflowDefinition { get; private set; }
    }

    /// <summary>
    /// Only the bookmark name and the owner display name are kept in this stub; the public
    /// BookmarkInfo also exposes a ScopeInfo.
    /// </summary>
    public sealed class BookmarkInfo
    {
        internal BookmarkInfo(string bookmarkName, string ownerDisplayName)
        {
            BookmarkName = bookmarkName;
            OwnerDisplayName = ownerDisplayName;
        }

        public string BookmarkName { get; private set; }
        public string OwnerDisplayName { get; private set; }
    }

    public class WorkflowInstanceExtensionManager
    {
        readonly List<object> extensions = new List<object>();
        public WorkflowInstanceExtensionManager() { }
        /// <summary>
        /// Added extensions are only stored in this stub and nothing reads the list, whereas the
        /// public class makes them available to the workflow's activities through GetExtension.
        /// </summary>
        public virtual void Add(object singletonExtension) { extensions.Add(singletonExtension); }
    }
}

namespace System.Activities.DurableInstancing
{
    public sealed class CreateWorkflowOwnerCommand : InstancePersistenceCommand
    {
        /// <summary>
        /// Only the command name is given here; the public command also carries
        /// InstanceOwnerMetadata.
        /// </summary>
        public CreateWorkflowOwnerCommand() : base(XName.Get("CreateWorkflowOwner", "urn:schemas-microsoft-com:System.Activities.Persistence/command")) { }
    }
}

namespace System.Activities
{
    public enum UnhandledExceptionAction { Abort = 0, Cancel = 1, Terminate = 2 }

    public enum PersistableIdleAction { None = 0, Unload = 1, Persist = 2 }

    public class WorkflowApplicationEventArgs : EventArgs
    {
        internal WorkflowApplicationEventArgs(Guid instanceId) { InstanceId = instanceId; }
        public Guid InstanceId { get; private set; }
    }

    public class WorkflowApplicationAbortedEventArgs : WorkflowApplicationEventArgs
    {
        internal WorkflowApplicationAbortedEventArgs(Guid instanceId, Exception reason) : base(instanceId) { Reason = reason; }
        public Exception Reason { get; private set; }
    }

    public class WorkflowApplicationCompletedEventArgs : WorkflowApplicationEventArgs
    {
        internal WorkflowApplicationCompletedEventArgs(Guid instanceId, ActivityInstanceState state, IDictionary<string, object> outputs, Exception terminationException) : base(instanceId)
        {
            CompletionState = state;
            Outputs = outputs;
            TerminationException = terminationException;
        }

        public ActivityInstanceState CompletionState { get; private set; }
        public IDictionary<string, object> Outputs { get; private set; }
        public Exception TerminationException { get; private set; }
    }

    public class WorkflowApplicationIdleEventArgs : WorkflowApplicationEventArgs
    {
        internal WorkflowApplicationIdleEventArgs(Guid instanceId, ReadOnlyCollection<BookmarkInfo> bookmarks) : base(instanceId) { Bookmarks = bookmarks; }
        public ReadOnlyCollection<BookmarkInfo> Bookmarks { get; private set; }
    }

    public class WorkflowApplicationUnhandledExceptionEventArgs : WorkflowApplicationEventArgs
    {
        internal WorkflowApplicationUnhandledExceptionEventArgs(Guid instanceId, Exception exception, Activity source) : base(instanceId)
        {
            UnhandledException = exception;
            ExceptionSource = source;
        }

        public Exception UnhandledException { get; private set; }
        public Activity ExceptionSource { get; private set; }
    }

    public sealed class WorkflowApplication : WorkflowInstance
    {
        readonly IDictionary<string, object> inputs;
        readonly ManualResetEvent notRunning = new ManualResetEvent(true);
        readonly WorkflowInstanceExtensionManager extensions = new WorkflowInstanceExtensionManager();
        WorkflowExecutor executor;
        IWorkflowStateStore lockedIn;
        Guid id = Guid.NewGuid();
        bool unloaded;

        public WorkflowApplication(Activity workflowDefinition) : base(workflowDefinition) { }

        public WorkflowApplication(Activity workflowDefinition, IDictionary<string, object> inputs) : base(workflowDefinition)
        {
            this.inputs = inputs;
        }

        public override Guid Id { get { return id; } }
        public WorkflowInstanceExtensionManager Extensions { get { return extensions; } }
        public InstanceStore InstanceStore { get; set; }
        public Action<WorkflowApplicationAbortedEventArgs> Aborted { get; set; }
        public Action<WorkflowApplicationCompletedEventArgs> Completed { get; set; }
        public Action<WorkflowApplicationIdleEventArgs> Idle { get; set; }
        public Action<WorkflowApplicationEventArgs> Unloaded { get; set; }
        public Func<WorkflowApplicationUnhandledExceptionEventArgs, UnhandledExceptionAction> OnUnhandledException { get; set; }
        public Func<WorkflowApplicationIdleEventArgs, PersistableIdleAction> PersistableIdle { get; set; }

        IWorkflowStateStore Store
        {
            get
            {
                // This stub throws NotSupportedException for any InstanceStore that does not
                // implement IWorkflowStateStore, whereas the public WorkflowApplication accepts
                // any InstanceStore subclass.
                if (InstanceStore != null && !(InstanceStore is IWorkflowStateStore)) throw new NotSupportedException("Only SqlWorkflowInstanceStore is supported.");
                return (IWorkflowStateStore)InstanceStore;
            }
        }

        public void Run()
        {
            Ready();
            Pump();
        }

        public void Load(Guid instanceId)
        {
            Wait();
            if (executor != null) throw new InvalidOperationException("The workflow instance is already initialized.");
            if (Store == null) throw new InvalidOperationException("Load needs an InstanceStore.");
            var state = Store.Load(instanceId);
            lockedIn = Store;
            try
            {
                executor = WorkflowExecutor.Restore(WorkflowDefinition, state);
            }
            catch
            {
                Release();
                throw;
            }
            id = instanceId;
        }

        public ReadOnlyCollection<BookmarkInfo> GetBookmarks()
        {
            notRunning.WaitOne();
            return Bookmarks();
        }

        public BookmarkResumptionResult ResumeBookmark(string bookmarkName, object value)
        {
            Ready();
            var result = executor.Resume(bookmarkName, value);
            if (result == BookmarkResumptionResult.Success) Pump();
            return result;
        }

        /// <summary>Cancels the workflow and returns when the cancellation has run.</summary>
        public void Cancel()
        {
            Ready();
            executor.RequestCancel(executor.Root);
            Pump();
            notRunning.WaitOne();
        }

        public void Unload()
        {
            notRunning.WaitOne();
            if (unloaded) return;
            if (lockedIn != null && executor != null) lockedIn.Save(id, executor.Save());
            Release();
            unloaded = true;
            Raise(Unloaded, new WorkflowApplicationEventArgs(id));
        }

        /// <summary>Waits for the running work, then makes sure the instance exists (a new one starts with the inputs).</summary>
        void Ready()
        {
            Wait();
            if (executor != null) return;
            var started = WorkflowExecutor.Start(WorkflowDefinition, id, inputs);
            if (Store != null)
            {
                Store.Lock(id);
                lockedIn = Store;
            }
            executor = started;
        }

        void Wait()
        {
            notRunning.WaitOne();
            if (unloaded) throw new InvalidOperationException("The workflow instance " + id + " has been unloaded or has completed.");
        }

        void Pump()
        {
            notRunning.Reset();
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    RunToRest();
                }
                finally
                {
                    notRunning.Set();
                }
            });
        }

        void RunToRest()
        {
            while (true)
            {
                executor.RunWork();
                if (executor.Fault == null) break;
                var action = OnUnhandledException == null ? UnhandledExceptionAction.Terminate
                    : OnUnhandledException(new WorkflowApplicationUnhandledExceptionEventArgs(id, executor.Fault, executor.FaultSource == null ? null : executor.FaultSource.Act));
                if (action == UnhandledExceptionAction.Abort)
                {
                    Release();
                    unloaded = true;
                    Raise(Aborted, new WorkflowApplicationAbortedEventArgs(id, executor.Fault));
                    return;
                }
                if (action == UnhandledExceptionAction.Terminate)
                {
                    executor.Terminate();
                    break;
                }
                executor.Fault = null;
                executor.RequestCancel(executor.Root);
            }
            if (executor.Completed)
            {
                Raise(Completed, new WorkflowApplicationCompletedEventArgs(id, executor.CompletionState, executor.Outputs(),
                    executor.CompletionState == ActivityInstanceState.Faulted ? executor.Fault : null));
                if (lockedIn != null) lockedIn.Complete(id);
                Release();
                unloaded = true;
                Raise(Unloaded, new WorkflowApplicationEventArgs(id));
                return;
            }
            var idle = new WorkflowApplicationIdleEventArgs(id, Bookmarks());
            Raise(Idle, idle);
            if (lockedIn == null || PersistableIdle == null) return;
            var what = PersistableIdle(idle);
            if (what == PersistableIdleAction.None) return;
            lockedIn.Save(id, executor.Save());
            if (what == PersistableIdleAction.Unload)
            {
                Release();
                unloaded = true;
                Raise(Unloaded, new WorkflowApplicationEventArgs(id));
            }
        }

        ReadOnlyCollection<BookmarkInfo> Bookmarks()
        {
            var names = executor == null ? new List<KeyValuePair<string, string>>() : executor.BookmarkNames();
            return names.Select(b => new BookmarkInfo(b.Key, b.Value)).ToList().AsReadOnly();
        }

        void Release()
        {
            if (lockedIn != null) lockedIn.Release(id);
            lockedIn = null;
        }

        static void Raise<T>(Action<T> handler, T args)
        {
            if (handler != null) handler(args);
        }
    }
}
