// Stand-in for the .NET Framework's System.Activities (Windows Workflow Foundation 4), which Mono
// lacks. It has the framework assembly's identity and is copied, at run time only, next to a program
// that runs workflows; the code still compiles against the net48 reference assemblies. It holds the
// members that JalriMex's engine (008) and activities (006) use, with the framework's signatures, and a
// small executor behind them (Runtime.cs). Not the real thing: no validation, no dynamic update, no
// tracking records, and VB expressions go through a small evaluator (VisualBasic.cs).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("System.Activities.DurableInstancing, PublicKey=0024000004800000940000000602000000240000525341310004000001000100b5fc90e7027f67871e773a8fde8938c81dd402ba65b9201d60593e96c492651e889cc13f1415ebb53fac1131ae0bd333c5ee6021672d9718ea31a8aebd0da0072f25d87dba6fc90ffd598ed4da35e44c398c454307e8e33b8426143daec9f596836f97c8f74750e5975c64e2189f45def46b2a2b1247adc3652bf5c308055da9")]

namespace System.Activities
{
    public abstract class Activity
    {
        string displayName;
        internal ActivityMeta Meta;

        protected Activity() { }

        public string DisplayName
        {
            get { return displayName ?? GetType().Name.Split('`')[0]; }
            set { displayName = value; }
        }

        public override string ToString() { return (Meta == null ? "" : Meta.Id + ": ") + DisplayName; }

        internal virtual void OnPrepare(ActivityMeta meta) { }
        internal abstract void InternalExecute(ActivityInstance instance, WorkflowExecutor executor);
        internal virtual void InternalCancel(ActivityInstance instance, WorkflowExecutor executor) { executor.DefaultCancel(instance); }
    }

    public abstract class ActivityWithResult : Activity
    {
        internal ActivityWithResult() { }
        internal abstract object Evaluate(CodeActivityContext context);
    }

    public abstract class Activity<TResult> : ActivityWithResult
    {
        protected Activity() { }
        public static implicit operator Activity<TResult>(TResult constValue) { return new ConstValue<TResult>(constValue); }
    }

    /// <summary>The value of a literal in XAML or code (the framework's Literal).</summary>
    internal sealed class ConstValue<T> : CodeActivity<T>
    {
        readonly T value;
        public ConstValue(T value) { this.value = value; }
        protected override T Execute(CodeActivityContext context) { return value; }
    }

    public abstract class CodeActivity : Activity
    {
        protected CodeActivity() { }
        protected abstract void Execute(CodeActivityContext context);
        protected virtual void CacheMetadata(CodeActivityMetadata metadata) { }
        internal override void OnPrepare(ActivityMeta meta) { CacheMetadata(new CodeActivityMetadata(meta)); }
        internal override void InternalExecute(ActivityInstance instance, WorkflowExecutor executor) { Execute(new CodeActivityContext(instance, executor, false)); }
    }

    public abstract class CodeActivity<TResult> : Activity<TResult>
    {
        protected CodeActivity() { }
        protected abstract TResult Execute(CodeActivityContext context);
        protected virtual void CacheMetadata(CodeActivityMetadata metadata) { }
        internal override void OnPrepare(ActivityMeta meta) { CacheMetadata(new CodeActivityMetadata(meta)); }
        internal override void InternalExecute(ActivityInstance instance, WorkflowExecutor executor) { Execute(new CodeActivityContext(instance, executor, false)); }
        internal override object Evaluate(CodeActivityContext context) { return Execute(context); }
    }

    public abstract class NativeActivity : Activity
    {
        protected NativeActivity() { }
        /// <summary>
        /// CreateBookmark here goes straight to the executor without consulting CanInduceIdle, so
        /// an activity that leaves it false can still create bookmarks; the framework refuses a
        /// bookmark from such an activity.
        /// </summary>
        protected virtual bool CanInduceIdle { get { return false; } }
        protected abstract void Execute(NativeActivityContext context);

        /// <summary>Default cancellation: cancels the children; the activity then ends Canceled, dropping its bookmarks.</summary>
        protected virtual void Cancel(NativeActivityContext context) { context.Executor.DefaultCancel(context.Instance); }

        /// <summary>
        /// Unlike the framework's base NativeActivity.CacheMetadata, this registers only children,
        /// delegates and variables. It registers no arguments; the executor reflects those
        /// separately.
        /// </summary>
        protected virtual void CacheMetadata(NativeActivityMetadata metadata) { metadata.Reflect(this); }
        internal override void OnPrepare(ActivityMeta meta) { CacheMetadata(new NativeActivityMetadata(meta)); }
        internal override void InternalExecute(ActivityInstance instance, WorkflowExecutor executor) { Execute(new NativeActivityContext(instance, executor)); }
        internal override void InternalCancel(ActivityInstance instance, WorkflowExecutor executor) { Cancel(new NativeActivityContext(instance, executor)); }
    }

    /// <summary>The root that ActivityXamlServices.Load gives for an x:Class document: its properties are the workflow's arguments.</summary>
    public sealed class DynamicActivity : Activity
    {
        readonly PropertyCollection properties = new PropertyCollection();
        internal string[] Imports = new string[0];

        public DynamicActivity() { }
        public string Name { get; set; }
        public KeyedCollection<string, DynamicActivityProperty> Properties { get { return properties; } }
        public Func<Activity> Implementation { get; set; }

        internal override void OnPrepare(ActivityMeta meta)
        {
            if (Implementation != null) meta.ImplChildren.Add(Implementation());
        }

        internal override void InternalExecute(ActivityInstance instance, WorkflowExecutor executor)
        {
            foreach (var child in Meta.ImplChildren) executor.Schedule(instance, child, null, null);
        }

        sealed class PropertyCollection : KeyedCollection<string, DynamicActivityProperty>
        {
            protected override string GetKeyForItem(DynamicActivityProperty item) { return item.Name; }
        }
    }

    public class DynamicActivityProperty
    {
        public DynamicActivityProperty() { }
        public string Name { get; set; }
        public Type Type { get; set; }
        public object Value { get; set; }
    }

    /// <summary>
    /// This stub's metadata struct has no members, so a CodeActivity's CacheMetadata override can
    /// register nothing through it. The framework's CodeActivityMetadata offers AddArgument,
    /// AddValidationError and other methods.
    /// </summary>
    public struct CodeActivityMetadata
    {
        readonly ActivityMeta meta;
        internal CodeActivityMetadata(ActivityMeta meta) { this.meta = meta; }
    }

    public struct NativeActivityMetadata
    {
        readonly ActivityMeta meta;
        internal NativeActivityMetadata(ActivityMeta meta) { this.meta = meta; }

        public void SetChildrenCollection(Collection<Activity> children) { meta.Children = new List<Activity>(children); }
        public void SetVariablesCollection(Collection<Variable> variables) { meta.Variables = new List<Variable>(variables); }
        public void AddImplementationVariable(Variable implementationVariable) { meta.ImplVariables.Add(implementationVariable); }
        internal void AddChild(Activity child) { if (child != null) meta.Children.Add(child); }
        internal void AddDelegate(ActivityDelegate activityDelegate) { if (activityDelegate != null) meta.Delegates.Add(activityDelegate); }

        /// <summary>What the framework's base CacheMetadata registers: the public Activity, delegate and variable properties.</summary>
        internal void Reflect(Activity owner)
        {
            var children = new List<Activity>();
            var delegates = new List<ActivityDelegate>();
            var variables = new List<Variable>();
            foreach (var p in owner.GetType().GetProperties())
            {
                if (!p.CanRead || p.GetIndexParameters().Length > 0) continue;
                var t = p.PropertyType;
                if (typeof(ActivityWithResult).IsAssignableFrom(t)) continue;
                if (typeof(Activity).IsAssignableFrom(t)) { var a = (Activity)p.GetValue(owner, null); if (a != null) children.Add(a); }
                else if (typeof(IEnumerable<Activity>).IsAssignableFrom(t)) { var c = (IEnumerable<Activity>)p.GetValue(owner, null); if (c != null) children.AddRange(c); }
                else if (typeof(ActivityDelegate).IsAssignableFrom(t)) { var d = (ActivityDelegate)p.GetValue(owner, null); if (d != null) delegates.Add(d); }
                else if (typeof(IEnumerable<Variable>).IsAssignableFrom(t)) { var v = (IEnumerable<Variable>)p.GetValue(owner, null); if (v != null) variables.AddRange(v); }
            }
            meta.Children = children;
            meta.Delegates = delegates;
            meta.Variables = variables;
        }
    }

    public class ActivityContext
    {
        internal readonly ActivityInstance Instance;
        internal readonly WorkflowExecutor Executor;
        internal readonly bool OwnScope;

        internal ActivityContext(ActivityInstance instance, WorkflowExecutor executor, bool ownScope)
        {
            Instance = instance;
            Executor = executor;
            OwnScope = ownScope;
        }

        public Guid WorkflowInstanceId { get { return Executor.InstanceId; } }
        public T GetValue<T>(InArgument<T> argument) { return Cast<T>(Executor.GetArgument(Instance, argument)); }
        public T GetValue<T>(OutArgument<T> argument) { return Cast<T>(Executor.GetArgument(Instance, argument)); }
        public void SetValue<T>(InArgument<T> argument, T value) { Executor.SetArgument(Instance, argument, value); }
        public void SetValue<T>(OutArgument<T> argument, T value) { Executor.SetArgument(Instance, argument, value); }

        internal static T Cast<T>(object value) { return value == null ? default(T) : (T)value; }
    }

    public class CodeActivityContext : ActivityContext
    {
        internal CodeActivityContext(ActivityInstance instance, WorkflowExecutor executor, bool ownScope) : base(instance, executor, ownScope) { }
    }

    public class NativeActivityContext : ActivityContext
    {
        internal NativeActivityContext(ActivityInstance instance, WorkflowExecutor executor) : base(instance, executor, true) { }

        public Bookmark CreateBookmark(string name, BookmarkCallback callback) { return Executor.CreateBookmark(Instance, name, callback); }
        public bool IsCancellationRequested { get { return Instance.CancelRequested; } }
        /// <summary>The activity ends Canceled once its children and bookmarks are gone.</summary>
        public void MarkCanceled() { Instance.DefaultCancel = true; }
        public ActivityInstance ScheduleActivity(Activity activity, CompletionCallback onCompleted) { return Executor.Schedule(Instance, activity, onCompleted, null); }

        internal ActivityInstance ScheduleAction<T>(ActivityAction<T> activityAction, T argument, CompletionCallback onCompleted)
        {
            string name = activityAction.Argument == null ? null : activityAction.Argument.Name;
            return Executor.Schedule(Instance, activityAction.Handler, onCompleted, name == null ? null : (Action<ActivityInstance>)(i => i.Locals["d:" + name] = argument));
        }
    }

    public sealed class ActivityInstance
    {
        internal readonly Activity Act;
        internal readonly ActivityInstance Parent;
        internal readonly int Key;
        internal readonly List<ActivityInstance> Children = new List<ActivityInstance>();
        /// <summary>The instance's locations: "a:" arguments, "v:" variables by index, "d:" delegate arguments.</summary>
        internal readonly Dictionary<string, object> Locals = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        internal CompletionCallback OnCompleted;
        internal bool Started, CancelRequested, DefaultCancel;
        internal int Pending;
        internal ActivityInstanceState state;

        internal ActivityInstance(Activity activity, ActivityInstance parent, int key)
        {
            Act = activity;
            Parent = parent;
            Key = key;
        }

        public Activity Activity { get { return Act; } }
        public string Id { get { return Key.ToString(); } }
        public ActivityInstanceState State { get { return state; } }
        public bool IsCompleted { get { return state != ActivityInstanceState.Executing; } }
    }

    public enum ActivityInstanceState { Executing = 0, Closed = 1, Canceled = 2, Faulted = 3 }

    public enum BookmarkResumptionResult { Success = 0, NotFound = 1, NotReady = 2 }

    public class Bookmark : IEquatable<Bookmark>
    {
        /// <summary>
        /// The name is taken unchecked here, so null or empty is accepted; the framework's
        /// constructor rejects a null or empty name.
        /// </summary>
        public Bookmark(string name) { Name = name; }
        public string Name { get; private set; }
        public bool Equals(Bookmark other) { return other != null && other.Name == Name; }
        public override bool Equals(object obj) { return Equals(obj as Bookmark); }
        public override int GetHashCode() { return Name == null ? 0 : Name.GetHashCode(); }
        public override string ToString() { return Name; }
    }

    public delegate void BookmarkCallback(NativeActivityContext context, Bookmark bookmark, object value);

    public delegate void CompletionCallback(NativeActivityContext context, ActivityInstance completedInstance);

    public abstract class Argument
    {
        internal ActivityWithResult Expr;
        internal Argument() { }
    }

    public abstract class InArgument : Argument
    {
        internal InArgument() { }
    }

    public sealed class InArgument<T> : InArgument
    {
        public InArgument() { }
        public InArgument(T constValue) { Expr = new ConstValue<T>(constValue); }
        public InArgument(Activity<T> expression) { Expr = expression; }

        public Activity<T> Expression { get { return (Activity<T>)Expr; } set { Expr = value; } }
        public T Get(ActivityContext context) { return context.GetValue(this); }
        public void Set(ActivityContext context, T value) { context.SetValue(this, value); }

        public static implicit operator InArgument<T>(Activity<T> expression) { return new InArgument<T>(expression); }
        public static implicit operator InArgument<T>(T constValue) { return new InArgument<T>(constValue); }
    }

    public abstract class OutArgument : Argument
    {
        internal OutArgument() { }
    }

    public sealed class OutArgument<T> : OutArgument
    {
        public OutArgument() { }
        public OutArgument(Activity<Location<T>> expression) { Expr = expression; }

        public Activity<Location<T>> Expression { get { return (Activity<Location<T>>)Expr; } set { Expr = value; } }
        public T Get(ActivityContext context) { return context.GetValue(this); }
        public void Set(ActivityContext context, T value) { context.SetValue(this, value); }

        public static implicit operator OutArgument<T>(Activity<Location<T>> expression) { return new OutArgument<T>(expression); }
    }

    public abstract class Location
    {
        internal Location() { }
        internal abstract object Boxed { get; set; }
    }

    /// <summary>A place in an activity instance's environment; what a VisualBasicReference yields.</summary>
    public class Location<T> : Location
    {
        readonly IDictionary<string, object> locals;
        readonly string key;

        internal Location(IDictionary<string, object> locals, string key)
        {
            this.locals = locals;
            this.key = key;
        }

        public virtual T Value { get { return ActivityContext.Cast<T>(Boxed); } set { Boxed = value; } }
        internal override object Boxed { get { return locals[key]; } set { locals[key] = value; } }
    }

    public abstract class LocationReference
    {
        internal LocationReference() { }
        public string Name { get { return NameCore; } }
        protected abstract string NameCore { get; }
    }

    public abstract class Variable : LocationReference
    {
        internal Variable() { }
        public new string Name { get; set; }
        protected override string NameCore { get { return Name; } }
        internal abstract Type ValueType { get; }
        internal abstract ActivityWithResult DefaultExpr { get; }
    }

    public sealed class Variable<T> : Variable
    {
        public Variable() { }
        public Variable(string name) { Name = name; }

        public Activity<T> Default { get; set; }
        public T Get(ActivityContext context) { return ActivityContext.Cast<T>(context.Executor.VariableLocals(context.Instance, this, out string key)[key]); }
        public void Set(ActivityContext context, T value) { context.Executor.VariableLocals(context.Instance, this, out string key)[key] = value; }

        internal override Type ValueType { get { return typeof(T); } }
        internal override ActivityWithResult DefaultExpr { get { return Default; } }
    }

    public abstract class DelegateArgument : LocationReference
    {
        internal DelegateArgument() { }
        public new string Name { get; set; }
        protected override string NameCore { get { return Name; } }
    }

    public abstract class DelegateInArgument : DelegateArgument
    {
        internal DelegateInArgument() { }
    }

    public sealed class DelegateInArgument<T> : DelegateInArgument
    {
        public DelegateInArgument() { }
        public DelegateInArgument(string name) { Name = name; }
    }

    public abstract class ActivityDelegate
    {
        internal ActivityDelegate() { }
        public string DisplayName { get; set; }
        public Activity Handler { get; set; }
    }

    public sealed class ActivityAction<T> : ActivityDelegate
    {
        public ActivityAction() { }
        public DelegateInArgument<T> Argument { get; set; }
    }
}
