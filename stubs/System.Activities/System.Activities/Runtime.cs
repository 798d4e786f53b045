// Stand-in for System.Activities (see Activities.cs): the executor. One work queue per workflow
// instance, run on one thread at a time by WorkflowApplication. An activity instance completes when its
// work is done and it has no children and no bookmarks. Activities are numbered in tree order when a
// definition is first prepared, so a workflow loaded again from the same XAML finds its activities by
// number; an idle instance is saved as its instance tree, bookmarks and values (DataContractSerializer).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Linq;

namespace System.Activities
{
    /// <summary>What CacheMetadata registered for an activity, and its number in the tree.</summary>
    internal sealed class ActivityMeta
    {
        internal int Id;
        internal List<Activity> Children = new List<Activity>();
        internal List<ActivityDelegate> Delegates = new List<ActivityDelegate>();
        internal List<Activity> ImplChildren = new List<Activity>();
        internal List<Variable> Variables = new List<Variable>();
        internal List<Variable> ImplVariables = new List<Variable>();
        internal List<ArgumentInfo> Arguments = new List<ArgumentInfo>();

        internal IEnumerable<Activity> AllChildren
        {
            get { return Children.Concat(Delegates.Select(d => d.Handler)).Concat(ImplChildren).Where(a => a != null); }
        }

        internal List<Variable> AllVariables { get { return Variables.Concat(ImplVariables).ToList(); } }
    }

    internal sealed class ArgumentInfo
    {
        internal string Name;
        internal Argument Arg;
        internal Type ValueType;
        internal bool IsOut;
    }

    /// <summary>Where a workflow instance is kept between runs (SqlWorkflowInstanceStore implements it).</summary>
    internal interface IWorkflowStateStore
    {
        void Lock(Guid id);
        XElement Load(Guid id);
        void Save(Guid id, XElement state);
        void Complete(Guid id);
        void Release(Guid id);
    }

    internal sealed class WorkflowExecutor
    {
        sealed class BookmarkEntry
        {
            internal Bookmark Bookmark;
            internal ActivityInstance Owner;
            internal BookmarkCallback Callback;
        }

        static readonly object prepareLock = new object();
        readonly Queue<Action> work = new Queue<Action>();
        readonly List<BookmarkEntry> bookmarks = new List<BookmarkEntry>();
        readonly Dictionary<int, Activity> activities = new Dictionary<int, Activity>();
        readonly List<string> imports = new List<string> { "System" };
        readonly Dictionary<string, Type> types = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        IDictionary<string, object> inputs;
        int lastKey;

        internal readonly Guid InstanceId;
        internal ActivityInstance Root;
        internal bool Completed;
        internal ActivityInstanceState CompletionState;
        internal Exception Fault;
        internal ActivityInstance FaultSource;
        ActivityInstance current;

        WorkflowExecutor(Activity definition, Guid id)
        {
            InstanceId = id;
            lock (prepareLock)
            {
                int next = 0;
                Prepare(definition, definition.Meta == null, ref next);
            }
            var dynamicRoot = definition as DynamicActivity;
            if (dynamicRoot != null) imports.AddRange(dynamicRoot.Imports);
        }

        internal static WorkflowExecutor Start(Activity definition, Guid id, IDictionary<string, object> inputs)
        {
            var e = new WorkflowExecutor(definition, id) { inputs = inputs };
            if (inputs != null)
                foreach (var name in inputs.Keys)
                    if (!definition.Meta.Arguments.Exists(a => !a.IsOut && a.Name == name))
                        throw new ArgumentException("'" + name + "' is not an input argument of the workflow '" + definition.DisplayName + "'.", "inputs");
            e.Root = new ActivityInstance(definition, null, ++e.lastKey);
            e.Enqueue(e.Root, () => e.ExecuteInstance(e.Root));
            return e;
        }

        void Prepare(Activity activity, bool fresh, ref int next)
        {
            if (fresh)
            {
                if (activity.Meta != null) return;
                var meta = new ActivityMeta { Id = ++next };
                activity.OnPrepare(meta);
                // Arguments are reflected from the public InArgument/OutArgument properties
                // whatever the activity's CacheMetadata does, so an override that skips the base
                // call still gets its arguments bound. In the framework, an override that omits
                // the base call leaves those arguments undeclared.
                ReflectArguments(activity, meta);
                activity.Meta = meta;
            }
            activities[activity.Meta.Id] = activity;
            if (activity.GetType().Namespace != null && !imports.Contains(activity.GetType().Namespace)) imports.Add(activity.GetType().Namespace);
            foreach (var child in activity.Meta.AllChildren) Prepare(child, fresh, ref next);
        }

        /// <summary>The activity's In/Out arguments; unset argument properties get an empty argument, as in the framework.</summary>
        static void ReflectArguments(Activity activity, ActivityMeta meta)
        {
            var dynamicActivity = activity as DynamicActivity;
            if (dynamicActivity != null)
            {
                foreach (var p in dynamicActivity.Properties)
                    AddArgument(meta, p.Name, p.Type, p.Value as Argument);
                return;
            }
            foreach (var p in activity.GetType().GetProperties())
            {
                if (!typeof(Argument).IsAssignableFrom(p.PropertyType) || !p.CanRead || p.GetIndexParameters().Length > 0 || meta.Arguments.Exists(a => a.Name == p.Name)) continue;
                var arg = (Argument)p.GetValue(activity, null);
                if (arg == null && p.CanWrite && p.PropertyType.IsGenericType)
                {
                    arg = (Argument)Activator.CreateInstance(p.PropertyType);
                    p.SetValue(activity, arg, null);
                }
                AddArgument(meta, p.Name, p.PropertyType, arg);
            }
        }

        static void AddArgument(ActivityMeta meta, string name, Type argumentType, Argument arg)
        {
            if (!argumentType.IsGenericType) return;
            var g = argumentType.GetGenericTypeDefinition();
            if (g != typeof(InArgument<>) && g != typeof(OutArgument<>)) return;
            meta.Arguments.Add(new ArgumentInfo { Name = name, Arg = arg, ValueType = argumentType.GetGenericArguments()[0], IsOut = g == typeof(OutArgument<>) });
        }

        #region Scheduling

        void Enqueue(ActivityInstance target, Action action)
        {
            target.Pending++;
            work.Enqueue(() =>
            {
                target.Pending--;
                current = target;
                action();
            });
        }

        /// <summary>Runs the queued work until the instance is idle, complete or faulted.</summary>
        internal void RunWork()
        {
            while (work.Count > 0 && Fault == null && !Completed)
            {
                var item = work.Dequeue();
                try
                {
                    item();
                }
                catch (Exception ex)
                {
                    Fault = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                    FaultSource = current;
                }
            }
        }

        internal void Terminate()
        {
            work.Clear();
            bookmarks.Clear();
            Root.state = ActivityInstanceState.Faulted;
            Completed = true;
            CompletionState = ActivityInstanceState.Faulted;
        }

        internal ActivityInstance Schedule(ActivityInstance parent, Activity activity, CompletionCallback onCompleted, Action<ActivityInstance> setup)
        {
            if (activity.Meta == null) throw new InvalidOperationException("The activity '" + activity.DisplayName + "' is not part of the workflow.");
            var instance = new ActivityInstance(activity, parent, ++lastKey) { OnCompleted = onCompleted };
            parent.Children.Add(instance);
            if (setup != null) setup(instance);
            Enqueue(instance, () => ExecuteInstance(instance));
            return instance;
        }

        void ExecuteInstance(ActivityInstance instance)
        {
            if (instance.CancelRequested || (instance.Parent != null && instance.Parent.DefaultCancel))
            {
                Finish(instance, ActivityInstanceState.Canceled);
                return;
            }
            instance.Started = true;
            var meta = instance.Act.Meta;
            foreach (var a in meta.Arguments)
            {
                if (a.IsOut && a.Arg != null && a.Arg.Expr != null) continue;
                object given = null;
                bool input = !a.IsOut && instance == Root && inputs != null && inputs.TryGetValue(a.Name, out given);
                instance.Locals["a:" + a.Name] = input ? given
                    : !a.IsOut && a.Arg != null && a.Arg.Expr != null ? Evaluate(a.Arg.Expr, instance, false)
                    : DefaultOf(a.ValueType);
            }
            var variables = meta.AllVariables;
            for (int i = 0; i < variables.Count; i++)
                instance.Locals["v:" + i] = variables[i].DefaultExpr != null ? Evaluate(variables[i].DefaultExpr, instance, true) : DefaultOf(variables[i].ValueType);
            instance.Act.InternalExecute(instance, this);
            CheckComplete(instance);
        }

        void CheckComplete(ActivityInstance instance)
        {
            if (instance.state != ActivityInstanceState.Executing || instance.Pending > 0 || instance.Children.Count > 0) return;
            if (instance.DefaultCancel)
            {
                bookmarks.RemoveAll(b => b.Owner == instance);
                Finish(instance, ActivityInstanceState.Canceled);
            }
            else if (!bookmarks.Exists(b => b.Owner == instance))
            {
                Finish(instance, ActivityInstanceState.Closed);
            }
        }

        /// <summary>Ends an instance; its parent's callback runs unless the parent is being cancelled.</summary>
        void Finish(ActivityInstance instance, ActivityInstanceState state)
        {
            instance.state = state;
            var parent = instance.Parent;
            if (parent == null)
            {
                Completed = true;
                CompletionState = state;
                return;
            }
            parent.Children.Remove(instance);
            if (instance.OnCompleted != null && !parent.DefaultCancel)
                Enqueue(parent, () =>
                {
                    instance.OnCompleted(new NativeActivityContext(parent, this), instance);
                    CheckComplete(parent);
                });
            else
                CheckComplete(parent);
        }

        internal void RequestCancel(ActivityInstance instance)
        {
            if (instance.state != ActivityInstanceState.Executing || instance.CancelRequested) return;
            instance.CancelRequested = true;
            if (instance.Started)
                Enqueue(instance, () =>
                {
                    if (instance.state != ActivityInstanceState.Executing) return;
                    instance.Act.InternalCancel(instance, this);
                    CheckComplete(instance);
                });
        }

        internal void DefaultCancel(ActivityInstance instance)
        {
            instance.DefaultCancel = true;
            foreach (var child in instance.Children.ToArray()) RequestCancel(child);
        }

        #endregion

        #region Bookmarks

        internal Bookmark CreateBookmark(ActivityInstance owner, string name, BookmarkCallback callback)
        {
            if (bookmarks.Exists(b => b.Bookmark.Name == name)) throw new InvalidOperationException("A bookmark named '" + name + "' already exists.");
            var bookmark = new Bookmark(name);
            bookmarks.Add(new BookmarkEntry { Bookmark = bookmark, Owner = owner, Callback = callback });
            return bookmark;
        }

        internal BookmarkResumptionResult Resume(string name, object value)
        {
            var entry = bookmarks.Find(b => b.Bookmark.Name == name);
            if (entry == null) return BookmarkResumptionResult.NotFound;
            bookmarks.Remove(entry);
            Enqueue(entry.Owner, () =>
            {
                if (entry.Owner.state != ActivityInstanceState.Executing) return;
                if (entry.Callback != null) entry.Callback(new NativeActivityContext(entry.Owner, this), entry.Bookmark, value);
                CheckComplete(entry.Owner);
            });
            return BookmarkResumptionResult.Success;
        }

        internal List<KeyValuePair<string, string>> BookmarkNames()
        {
            return bookmarks.Select(b => new KeyValuePair<string, string>(b.Bookmark.Name, b.Owner.Act.DisplayName)).ToList();
        }

        #endregion

        #region Environment

        internal object Evaluate(ActivityWithResult expression, ActivityInstance scope, bool ownScope)
        {
            return expression.Evaluate(new CodeActivityContext(scope, this, ownScope));
        }

        /// <summary>
        /// Finds a name the way an expression of the scope instance sees it: delegate arguments, the
        /// public variables of the enclosing activities (and of the scope itself when ownScope), and the
        /// arguments of a DynamicActivity root.
        /// </summary>
        internal bool TryResolve(ActivityInstance scope, string name, bool ownScope, out ActivityInstance owner, out string key)
        {
            for (var i = scope; i != null; i = i.Parent, ownScope = true)
            {
                if (ownScope)
                {
                    int v = i.Act.Meta.Variables.FindIndex(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
                    if (v >= 0) { owner = i; key = "v:" + v; return true; }
                }
                if (i.Locals.ContainsKey("d:" + name)) { owner = i; key = "d:" + name; return true; }
                if (i.Parent == null && i.Act is DynamicActivity && i.Locals.ContainsKey("a:" + name)) { owner = i; key = "a:" + name; return true; }
            }
            owner = null;
            key = null;
            return false;
        }

        internal Dictionary<string, object> VariableLocals(ActivityInstance scope, Variable variable, out string key)
        {
            for (var i = scope; i != null; i = i.Parent)
            {
                int v = i.Act.Meta.AllVariables.IndexOf(variable);
                if (v >= 0) { key = "v:" + v; return i.Locals; }
            }
            throw new InvalidOperationException("The variable '" + variable.Name + "' is not visible to '" + scope.Act.DisplayName + "'.");
        }

        ArgumentInfo ArgumentOf(ActivityInstance instance, Argument argument)
        {
            var info = instance.Act.Meta.Arguments.Find(a => ReferenceEquals(a.Arg, argument));
            if (info == null) throw new InvalidOperationException("The argument does not belong to '" + instance.Act.DisplayName + "'.");
            return info;
        }

        /// <summary>In arguments hold the value evaluated at the start; bound Out arguments write through to their target.</summary>
        internal object GetArgument(ActivityInstance instance, Argument argument)
        {
            if (argument == null) return null;
            var info = ArgumentOf(instance, argument);
            if (info.IsOut && argument.Expr != null) return ((Location)Evaluate(argument.Expr, instance, false)).Boxed;
            object value;
            instance.Locals.TryGetValue("a:" + info.Name, out value);
            return value;
        }

        internal void SetArgument(ActivityInstance instance, Argument argument, object value)
        {
            if (argument == null) return;
            var info = ArgumentOf(instance, argument);
            if (info.IsOut && argument.Expr != null) ((Location)Evaluate(argument.Expr, instance, false)).Boxed = value;
            else instance.Locals["a:" + info.Name] = value;
        }

        internal IDictionary<string, object> Outputs()
        {
            var outputs = new Dictionary<string, object>();
            foreach (var a in Root.Act.Meta.Arguments)
                if (a.IsOut)
                {
                    object value;
                    Root.Locals.TryGetValue("a:" + a.Name, out value);
                    outputs[a.Name] = value;
                }
            return outputs;
        }

        /// <summary>A type named in an expression: by its name in an imported namespace (the XAML's clr-namespaces, the activities' namespaces, System), or by its full name.</summary>
        internal Type FindType(string name)
        {
            Type type;
            lock (types)
            {
                if (types.TryGetValue(name, out type)) return type;
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    foreach (var ns in imports)
                        if ((type = asm.GetType(ns + "." + name, false, true)) != null) break;
                    if (type != null || (type = asm.GetType(name, false, true)) != null) break;
                }
                types[name] = type;
            }
            return type;
        }

        static object DefaultOf(Type type) { return type.IsValueType ? Activator.CreateInstance(type) : null; }

        #endregion

        #region Persistence

        internal XElement Save()
        {
            var x = new XElement("workflow", new XAttribute("id", InstanceId), new XAttribute("last", lastKey));
            SaveInstance(x, Root);
            foreach (var b in bookmarks)
                x.Add(new XElement("bookmark", new XAttribute("name", b.Bookmark.Name), new XAttribute("owner", b.Owner.Key),
                    b.Callback == null ? null : new XAttribute("callback", MethodName(b.Callback, b.Owner.Act))));
            return x;
        }

        void SaveInstance(XElement x, ActivityInstance i)
        {
            var e = new XElement("instance", new XAttribute("key", i.Key), new XAttribute("activity", i.Act.Meta.Id),
                i.Parent == null ? null : new XAttribute("parent", i.Parent.Key),
                i.OnCompleted == null ? null : new XAttribute("callback", MethodName(i.OnCompleted, i.Parent.Act)),
                new XAttribute("cancel", i.CancelRequested), new XAttribute("defaultCancel", i.DefaultCancel));
            foreach (var kv in i.Locals)
            {
                var v = new XElement("value", new XAttribute("key", kv.Key));
                if (kv.Value != null)
                {
                    var type = kv.Value.GetType();
                    var doc = new XDocument();
                    using (var w = doc.CreateWriter()) new DataContractSerializer(type).WriteObject(w, kv.Value);
                    v.Add(new XAttribute("type", type.AssemblyQualifiedName), doc.Root);
                }
                e.Add(v);
            }
            x.Add(e);
            foreach (var c in i.Children) SaveInstance(x, c);
        }

        /// <summary>Callbacks are kept by name, so they must be methods of the activity itself (as the framework requires).</summary>
        static string MethodName(Delegate callback, Activity owner)
        {
            if (callback.Target != owner || callback.GetInvocationList().Length > 1)
                throw new InvalidOperationException("A callback of '" + owner.DisplayName + "' must be a method of that activity.");
            return callback.Method.Name;
        }

        internal static WorkflowExecutor Restore(Activity definition, XElement x)
        {
            var e = new WorkflowExecutor(definition, (Guid)x.Attribute("id")) { lastKey = (int)x.Attribute("last") };
            var byKey = new Dictionary<int, ActivityInstance>();
            foreach (var ie in x.Elements("instance"))
            {
                Activity act;
                if (!e.activities.TryGetValue((int)ie.Attribute("activity"), out act))
                    throw new InvalidOperationException("The stored instance does not match the workflow definition.");
                var parentKey = (int?)ie.Attribute("parent");
                var parent = parentKey == null ? null : byKey[parentKey.Value];
                var instance = new ActivityInstance(act, parent, (int)ie.Attribute("key"))
                {
                    Started = true,
                    CancelRequested = (bool)ie.Attribute("cancel"),
                    DefaultCancel = (bool)ie.Attribute("defaultCancel"),
                };
                var callback = (string)ie.Attribute("callback");
                if (callback != null) instance.OnCompleted = (CompletionCallback)Callback(typeof(CompletionCallback), parent.Act, callback);
                foreach (var v in ie.Elements("value"))
                {
                    var type = (string)v.Attribute("type");
                    object value = null;
                    if (type != null)
                        using (var r = v.Elements().First().CreateReader())
                            value = new DataContractSerializer(Type.GetType(type, true)).ReadObject(r);
                    instance.Locals[(string)v.Attribute("key")] = value;
                }
                if (parent == null) e.Root = instance; else parent.Children.Add(instance);
                byKey[instance.Key] = instance;
            }
            foreach (var be in x.Elements("bookmark"))
            {
                var owner = byKey[(int)be.Attribute("owner")];
                var callback = (string)be.Attribute("callback");
                e.bookmarks.Add(new BookmarkEntry
                {
                    Bookmark = new Bookmark((string)be.Attribute("name")),
                    Owner = owner,
                    Callback = callback == null ? null : (BookmarkCallback)Callback(typeof(BookmarkCallback), owner.Act, callback),
                });
            }
            return e;
        }

        static Delegate Callback(Type delegateType, Activity target, string name)
        {
            var parameters = delegateType.GetMethod("Invoke").GetParameters().Select(p => p.ParameterType).ToArray();
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
                if (m != null) return Delegate.CreateDelegate(delegateType, target, m);
            }
            throw new InvalidOperationException("'" + target.DisplayName + "' has no callback '" + name + "'.");
        }

        #endregion
    }
}
