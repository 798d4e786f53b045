// Stand-in for System.Activities (see Activities.cs): the statements that the JalriMex designer puts in a
// workflow. Their running state lives in implementation variables, so it is saved with the instance.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace System.Activities.Statements
{
    /// <summary>
    /// A flowchart runs as a graph walk. CacheMetadata gathers every node reachable from StartNode
    /// and from Nodes into allNodes. Go passes through decisions, switches and steps without
    /// actions until it reaches a step with an action, then schedules that action and returns.
    /// OnStepCompleted finds that step again by its saved index in allNodes and continues from its
    /// Next, so CacheMetadata must have filled allNodes first.
    /// </summary>
    public abstract class FlowNode
    {
        internal FlowNode() { }
        internal virtual IEnumerable<FlowNode> Targets { get { return Enumerable.Empty<FlowNode>(); } }

        /// <summary>For a decision or a switch: the node it leads to.</summary>
        internal virtual FlowNode Choose(NativeActivityContext context) { return null; }
    }

    public sealed class FlowStep : FlowNode
    {
        public FlowStep() { }
        public Activity Action { get; set; }
        public FlowNode Next { get; set; }
        internal override IEnumerable<FlowNode> Targets { get { return new[] { Next }; } }
    }

    public sealed class FlowDecision : FlowNode
    {
        public FlowDecision() { }
        public string DisplayName { get; set; }
        public Activity<bool> Condition { get; set; }
        public FlowNode True { get; set; }
        public FlowNode False { get; set; }
        internal override IEnumerable<FlowNode> Targets { get { return new[] { True, False }; } }

        internal override FlowNode Choose(NativeActivityContext context)
        {
            return (bool)context.Executor.Evaluate(Condition, context.Instance, true) ? True : False;
        }
    }

    public sealed class FlowSwitch<T> : FlowNode
    {
        readonly Dictionary<T, FlowNode> cases = new Dictionary<T, FlowNode>();

        public FlowSwitch() { }
        public string DisplayName { get; set; }
        public Activity<T> Expression { get; set; }
        public IDictionary<T, FlowNode> Cases { get { return cases; } }
        public FlowNode Default { get; set; }
        internal override IEnumerable<FlowNode> Targets { get { return cases.Values.Concat(new[] { Default }); } }

        internal override FlowNode Choose(NativeActivityContext context)
        {
            object value = context.Executor.Evaluate(Expression, context.Instance, true);
            FlowNode next;
            return value != null && cases.TryGetValue((T)value, out next) ? next : Default;
        }
    }

    public sealed class Flowchart : NativeActivity
    {
        readonly Collection<FlowNode> nodes = new Collection<FlowNode>();
        readonly Collection<Variable> variables = new Collection<Variable>();
        readonly Variable<int> currentStep = new Variable<int>();
        List<FlowNode> allNodes;

        public Flowchart() { }
        public Collection<FlowNode> Nodes { get { return nodes; } }
        public Collection<Variable> Variables { get { return variables; } }
        public FlowNode StartNode { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            allNodes = new List<FlowNode>();
            foreach (var node in new[] { StartNode }.Concat(nodes)) Collect(node);
            foreach (var step in allNodes.OfType<FlowStep>()) metadata.AddChild(step.Action);
            metadata.SetVariablesCollection(variables);
            metadata.AddImplementationVariable(currentStep);
        }

        void Collect(FlowNode node)
        {
            if (node == null || allNodes.Contains(node)) return;
            allNodes.Add(node);
            foreach (var next in node.Targets) Collect(next);
        }

        protected override void Execute(NativeActivityContext context) { Go(context, StartNode); }

        void Go(NativeActivityContext context, FlowNode node)
        {
            while (node != null)
            {
                var step = node as FlowStep;
                if (step == null)
                {
                    node = node.Choose(context);
                }
                else if (step.Action == null)
                {
                    node = step.Next;
                }
                else
                {
                    currentStep.Set(context, allNodes.IndexOf(step));
                    context.ScheduleActivity(step.Action, OnStepCompleted);
                    return;
                }
            }
        }

        void OnStepCompleted(NativeActivityContext context, ActivityInstance completedInstance)
        {
            Go(context, ((FlowStep)allNodes[currentStep.Get(context)]).Next);
        }
    }

    public sealed class ForEach<T> : NativeActivity
    {
        readonly Variable<T[]> items = new Variable<T[]>();
        readonly Variable<int> index = new Variable<int>();

        public ForEach() { }
        public InArgument<IEnumerable<T>> Values { get; set; }
        public ActivityAction<T> Body { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            metadata.AddDelegate(Body);
            metadata.AddImplementationVariable(items);
            metadata.AddImplementationVariable(index);
        }

        protected override void Execute(NativeActivityContext context)
        {
            // The values are copied to an array when the loop starts, so later changes to the
            // source are not seen; the library class instead advances an enumerator one item per
            // pass.
            items.Set(context, (context.GetValue(Values) ?? Enumerable.Empty<T>()).ToArray());
            Next(context, 0);
        }

        void Next(NativeActivityContext context, int i)
        {
            var values = items.Get(context);
            if (i >= values.Length || Body == null || Body.Handler == null) return;
            index.Set(context, i);
            context.ScheduleAction(Body, values[i], OnBodyCompleted);
        }

        void OnBodyCompleted(NativeActivityContext context, ActivityInstance completedInstance) { Next(context, index.Get(context) + 1); }
    }

    /// <summary>Starts the body for every value at once; ends when all have ended.</summary>
    public sealed class ParallelForEach<T> : NativeActivity
    {
        public ParallelForEach() { }
        public InArgument<IEnumerable<T>> Values { get; set; }
        /// <summary>
        /// This stub has no CompletionCondition, so every body always runs to its end, whereas the
        /// library class can cancel the remaining bodies once that condition becomes true.
        /// </summary>
        public ActivityAction<T> Body { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata) { metadata.AddDelegate(Body); }

        protected override void Execute(NativeActivityContext context)
        {
            if (Body == null || Body.Handler == null) return;
            foreach (var value in context.GetValue(Values) ?? Enumerable.Empty<T>())
                context.ScheduleAction(Body, value, null);
        }
    }
}
