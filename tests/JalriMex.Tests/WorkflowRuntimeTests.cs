/*
 * Runs a workflow the way a persisting host would: each step builds a new WorkflowApplication
 * through App, runs it or loads the instance by id, resumes or cancels it, then blocks on the
 * unloaded event before asserting. The handlers in App write into instance fields (completion,
 * outputs, idleBookmarks, aborted), so each assertion reads whatever the latest event left there.
 * The TaskLib activities keep static lists of cancelled bookmarks and end summaries, which the
 * tests check with Contains. RootPanel runs its children in order, and BookmarkActivity waits on a
 * bookmark named from an input plus its TaskTmpID.
 */
using System;
using System.Activities;
using System.Activities.DurableInstancing;
using System.Activities.Presentation;
using System.Activities.XamlIntegration;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.DurableInstancing;
using System.Threading;
using System.Windows;
using JalriMex.BPMObject;
using JalriMex.FormObject;
using JalriMex.Tests.TaskLib;
using Microsoft.VisualBasic.Activities;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>
    /// The workflow runtime as the engine (008) drives it, on the System.Activities stand-in: each step
    /// builds a new WorkflowApplication, loads the instance from the store, acts and lets it unload.
    /// </summary>
    public class WorkflowRuntimeTests : IDisposable
    {
        /// <summary>
        /// Unique per test instance, so stores never share files. StoredFile expects instance files
        /// under the base directory in this folder, and Dispose deletes it.
        /// </summary>
        readonly string folder = "wf-" + Guid.NewGuid().ToString("N");
        /// <summary>
        /// Both Unloaded and Aborted set this event, so a wait returns on either. WaitUnloaded then
        /// checks aborted to tell the two apart.
        /// </summary>
        readonly AutoResetEvent unloaded = new AutoResetEvent(false);
        /// <summary>
        /// Stays null until a Completed handler fires; it then holds Closed or Canceled.
        /// </summary>
        ActivityInstanceState? completion;
        IDictionary<string, object> outputs;
        List<string> idleBookmarks;
        /// <summary>
        /// Set by the Aborted handler. WaitUnloaded asserts it is null, so a test that expects an
        /// abort must read it and clear it itself.
        /// </summary>
        Exception aborted;

        public void Dispose()
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder);
            // The delete is recursive and runs only if the store created the folder.
            if (Directory.Exists(path)) Directory.Delete(path, true);
        }

        /// <summary>The store as WorkflowEngineManager.SetupSqlpersistenceStore sets it up.</summary>
        SqlWorkflowInstanceStore Store()
        {
            // DeleteAll removes a completed or cancelled instance from the store, which the tests
            // check by its file being gone.
            var store = new SqlWorkflowInstanceStore("Data Source=" + folder) { InstanceCompletionAction = InstanceCompletionAction.DeleteAll };
            // Registers an instance owner. The handle is only needed for that command, so it is
            // freed right away.
            InstanceHandle handle = store.CreateInstanceHandle();
            var view = store.Execute(handle, new CreateWorkflowOwnerCommand(), TimeSpan.FromSeconds(30));
            handle.Free();
            // Load and persist calls on an application using this store then run under this owner.
            store.DefaultInstanceOwner = view.InstanceOwner;
            return store;
        }

        /// <summary>An application with the handlers of WorkflowEngineManager.GetWorkflowApplication.</summary>
        WorkflowApplication App(Activity definition, Dictionary<string, object> inputs = null)
        {
            // Applications that load an existing instance pass no inputs; the arguments come back
            // from the store.
            var app = inputs == null ? new WorkflowApplication(definition) : new WorkflowApplication(definition, inputs);
            app.InstanceStore = Store();
            app.Completed = e => { completion = e.CompletionState; outputs = e.Outputs; };
            // Overwritten at every idle with the names of the bookmarks open at that moment.
            app.Idle = e => idleBookmarks = e.Bookmarks.Select(b => b.BookmarkName).ToList();
            // Abort drops the in-memory run without persisting it, so the store keeps the state
            // from the last unload.
            app.OnUnhandledException = e => UnhandledExceptionAction.Abort;
            app.Aborted = e => { aborted = e.Reason; unloaded.Set(); };
            // Every persistable idle unloads the instance, so each later step needs a fresh Load.
            app.PersistableIdle = e => PersistableIdleAction.Unload;
            app.Unloaded = e => unloaded.Set();
            return app;
        }

        /// <summary>
        /// The definition must match the stored instance. Load throws if the id is no longer in the
        /// store.
        /// </summary>
        WorkflowApplication Loaded(Activity definition, Guid id)
        {
            var app = App(definition);
            app.Load(id);
            return app;
        }

        void WaitUnloaded()
        {
            // Fails after 20 seconds if neither Unloaded nor Aborted fired.
            Assert.True(unloaded.WaitOne(TimeSpan.FromSeconds(20)), "the workflow did not unload");
            Assert.Null(aborted);
        }

        /// <summary>
        /// TaskInstanceID is "t-" plus the option, so option "同意" yields "t-同意". BookmarkActivity
        /// writes that value to ParentWFtaskInstanceID.
        /// </summary>
        static SubmitData Submit(string option) { return new SubmitData { SubmitOption = new WFTaskOption { WFTaskOptionValue = option }, SubmitStatus = new WFStatus { TaskInstanceID = "t-" + option } }; }

        string StoredFile(Guid id) { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder, id + ".xml"); }

        /// <summary>
        /// With NextPerson "u1", one OtherPermission entry, SubmitOption "同意" and TaskID "t-同意",
        /// the default VB summary evaluates to "u1:同意:1:t-同意:General". Passing another expression
        /// changes only EndActivity's input.
        /// </summary>
        static Activity CodeWorkflow(string summary = "NextPerson + \":\" + SubmitOption & \":\" & OtherPermission.Count & \":\" + ParentWFtaskInstanceID + \":\" + JalriMex.BPMObject.EnumWFTaskInstanceType.General.ToString()")
        {
            return new DynamicActivity
            {
                Name = "Approval",
                Properties =
                {
                    new DynamicActivityProperty { Name = "NextPerson", Type = typeof(InArgument<string>) },
                    new DynamicActivityProperty { Name = "OtherPermission", Type = typeof(InArgument<List<WFStatus>>) },
                    new DynamicActivityProperty { Name = "SubmitOption", Type = typeof(OutArgument<string>) },
                },
                Implementation = () => new RootPanel
                {
                    Variables = { new Variable<string>("ParentWFtaskInstanceID") },
                    Activities =
                    {
                        new BookmarkActivity { TaskTmpID = "T1", BookMark = new VisualBasicValue<string>("NextPerson") },
                        new EndActivity { Summary = new VisualBasicValue<string>(summary) },
                    },
                },
            };
        }

        static Activity XamlWorkflow()
        {
            // Rewrites the XAML's CLR namespace mapping so its activity types resolve to the
            // TaskLib classes in this assembly.
            var xaml = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "ApprovalWorkflow.xaml"))
                .Replace("clr-namespace:JalriMex.BPM.Base.TaskLib;assembly=JalriMex.BPM.Base.TaskLib", "clr-namespace:JalriMex.Tests.TaskLib;assembly=JalriMex.Tests");
            return ActivityXamlServices.Load(new StringReader(xaml));
        }

        [Fact]
        public void StartedInstanceWaitsInTheStoreAndAResumeFromANewLoadRunsItToTheEnd()
        {
            var start = App(CodeWorkflow(), new Dictionary<string, object> { { "NextPerson", "u1" }, { "OtherPermission", new List<WFStatus> { new WFStatus { UserID = "u2" } } } });
            start.Run();
            WaitUnloaded();
            Assert.Equal(new[] { "u1T1" }, idleBookmarks);
            // After the first unload the instance is persisted as a file named by its id.
            Assert.True(File.Exists(StoredFile(start.Id)));

            // Loading just to read bookmarks and then unloading leaves the stored instance
            // unchanged for the next step.
            var look = Loaded(CodeWorkflow(), start.Id);
            Assert.Equal(new[] { "u1T1" }, look.GetBookmarks().Select(b => b.BookmarkName));
            look.Unload();
            WaitUnloaded();

            var submit = Loaded(CodeWorkflow(), start.Id);
            // A name that is not open returns NotFound and leaves the instance untouched, so the
            // right name still resumes on the same application.
            Assert.Equal(BookmarkResumptionResult.NotFound, submit.ResumeBookmark("u9T1", Submit("同意")));
            Assert.Equal(BookmarkResumptionResult.Success, submit.ResumeBookmark("u1T1", Submit("同意")));
            WaitUnloaded();
            Assert.Equal(ActivityInstanceState.Closed, completion);
            Assert.Equal("同意", outputs["SubmitOption"]);
            Assert.Contains("u1:同意:1:t-同意:General", EndActivity.Ended);
            // The completed instance was deleted from the store, so loading it again throws.
            Assert.False(File.Exists(StoredFile(start.Id)));
            Assert.Throws<InstanceNotReadyException>(() => Loaded(CodeWorkflow(), start.Id));
        }

        [Fact]
        public void FaultingActivityAbortsTheRunAndLeavesTheInstanceAtItsLastBookmark()
        {
            // The undeclared name sits only in EndActivity's summary, so the start still reaches
            // the bookmark normally.
            var start = App(CodeWorkflow("Amount + 1"), new Dictionary<string, object> { { "NextPerson", "u3" } });
            start.Run();
            WaitUnloaded();

            Loaded(CodeWorkflow("Amount + 1"), start.Id).ResumeBookmark("u3T1", Submit("同意"));
            // Waits directly instead of calling WaitUnloaded, because aborted is expected to be
            // set here.
            Assert.True(unloaded.WaitOne(TimeSpan.FromSeconds(20)));
            Assert.Contains("'Amount' is not declared", aborted.Message);
            aborted = null;

            // Loading with a valid definition shows the store still holds the bookmark from before
            // the aborted resume.
            Assert.Equal(new[] { "u3T1" }, Loaded(CodeWorkflow(), start.Id).GetBookmarks().Select(b => b.BookmarkName));
        }

        [Fact]
        public void DesignerXamlRunsToItsBookmarksAlongTheRouteRuleAndEnds()
        {
            var inputs = new Dictionary<string, object>
            {
                { "StartDepartment", "d0" }, { "StartDuty", "p0" }, { "StartPerson", "u0" },
                { "NextDepartment", "d1" }, { "NextDuty", "p1" }, { "NextPerson", "u1" },
                { "Form", new List<FormTemplateItem> { new FormTemplateItem { DataValue = "12000" } } },
                { "OtherPermission", new List<WFStatus>() },
            };
            // The first bookmark is NextDepartment, NextDuty and NextPerson joined, followed by
            // the task id the XAML gives that approval node.
            var first = "d1p1u1" + "6b0d8c3e-5a51-4f7a-9a43-2f4d3c1e7a01";
            var start = App(XamlWorkflow(), inputs);
            start.Run();
            WaitUnloaded();
            Assert.Equal(new[] { first }, idleBookmarks);

            // 驳回 goes back to the same approval.
            Loaded(XamlWorkflow(), start.Id).ResumeBookmark(first, Submit("驳回"));
            WaitUnloaded();
            Assert.Equal(new[] { first }, idleBookmarks);

            // 同意 goes through the branch node, whose route leads to the leader's approval.
            CYSwitchActivity.Route = "大额";
            Loaded(XamlWorkflow(), start.Id).ResumeBookmark(first, Submit("同意"));
            WaitUnloaded();
            // The next bookmark begins with "d0", the StartDepartment input.
            Assert.Equal(new[] { "d0" + "6b0d8c3e-5a51-4f7a-9a43-2f4d3c1e7a03" }, idleBookmarks);

            // Resumes whichever bookmark the last idle recorded.
            Loaded(XamlWorkflow(), start.Id).ResumeBookmark(idleBookmarks[0], Submit("同意"));
            WaitUnloaded();
            Assert.Equal(ActivityInstanceState.Closed, completion);
            Assert.Equal("同意", outputs["SubmitOption"]);
            // Shows EndActivity ran for this instance, which it marks by the instance id.
            Assert.Contains(start.Id.ToString(), EndActivity.Ended);
        }

        [Fact]
        public void CancelledInstanceCancelsItsWaitingActivityAndSkipsTheEnd()
        {
            // Only the Next* inputs are given; they are enough to name the first bookmark.
            var start = App(XamlWorkflow(), new Dictionary<string, object> { { "NextDepartment", "d5" }, { "NextDuty", "p5" }, { "NextPerson", "u5" } });
            start.Run();
            WaitUnloaded();

            // Cancelling the loaded instance cancels the waiting BookmarkActivity, whose Cancel
            // records its full bookmark name.
            Loaded(XamlWorkflow(), start.Id).Cancel();
            WaitUnloaded();
            Assert.Equal(ActivityInstanceState.Canceled, completion);
            Assert.Contains("d5p5u5" + "6b0d8c3e-5a51-4f7a-9a43-2f4d3c1e7a01", BookmarkActivity.Cancelled);
            Assert.DoesNotContain(start.Id.ToString(), EndActivity.Ended);
            Assert.False(File.Exists(StoredFile(start.Id)));
        }
    }
}

namespace JalriMex.Tests.TaskLib
{
    // Small activities in the shape of 006's (same names, the members the test workflow sets), compiled
    // against the framework's reference assemblies like 006.

    public class RootPanel : NativeActivity, IActivityTemplateFactory
    {
        readonly Collection<Activity> activities = new Collection<Activity>();
        readonly Collection<Variable> variables = new Collection<Variable>();
        /// <summary>
        /// Index of the child currently running. The default of 0 matches the first child that
        /// Execute schedules.
        /// </summary>
        readonly Variable<int> lastIndex = new Variable<int> { Default = 0 };

        public Collection<Activity> Activities { get { return activities; } }
        public Collection<Variable> Variables { get { return variables; } }
        public OutArgument<string> WorkflowInstanceID { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            metadata.SetChildrenCollection(activities);
            // Registering Variables as public lets child expressions see names such as
            // ParentWFtaskInstanceID.
            metadata.SetVariablesCollection(variables);
            base.CacheMetadata(metadata);
            // Added as an implementation variable, so children cannot see it.
            metadata.AddImplementationVariable(lastIndex);
        }

        protected override void Execute(NativeActivityContext context)
        {
            WorkflowInstanceID.Set(context, context.WorkflowInstanceId.ToString());
            // With no children nothing is scheduled, and the panel completes at once.
            if (activities.Count > 0) context.ScheduleActivity(activities[0], new CompletionCallback(ChildComplete));
        }

        void ChildComplete(NativeActivityContext context, ActivityInstance completedInstance)
        {
            // With two children: after child 0 completes, index is 1, so child 1 runs and 1 is
            // stored. After child 1 completes, index is 2, which is not below Count, so the panel
            // ends.
            int index = lastIndex.Get(context) + 1;
            if (index < activities.Count)
            {
                context.ScheduleActivity(activities[index], ChildComplete);
                lastIndex.Set(context, index);
            }
        }

        /// <summary>
        /// Used by the designer to create an empty RootPanel.
        /// </summary>
        public Activity Create(DependencyObject target) { return new RootPanel(); }
    }

    public class BookmarkActivity : NativeActivity
    {
        /// <summary>
        /// Shared by every test; additions are locked.
        /// </summary>
        public static readonly List<string> Cancelled = new List<string>();

        public string TaskTmpID { get; set; }
        public string TaskTmpName { get { return DisplayName; } set { DisplayName = value; } }
        public int TimeLimit { get; set; }
        public string TimeLimitUnit { get; set; }
        public InArgument<string> BookMark { get; set; }
        public InArgument<string> Department { get; set; }
        public InArgument<string> Duty { get; set; }
        public InArgument<string> Person { get; set; }
        public OutArgument<string> SubmitOption { get; set; }
        public OutArgument<string> TaskID { get; set; }

        /// <summary>
        /// Required for an activity that creates a blocking bookmark; otherwise CreateBookmark is
        /// rejected.
        /// </summary>
        protected override bool CanInduceIdle { get { return true; } }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            // Unset arguments bind by VB name to SubmitOption and ParentWFtaskInstanceID, so those
            // names must be in scope. They are set before base.CacheMetadata so they get
            // registered.
            if (SubmitOption == null) SubmitOption = new VisualBasicReference<string> { ExpressionText = "SubmitOption" };
            if (TaskID == null) TaskID = new VisualBasicReference<string> { ExpressionText = "ParentWFtaskInstanceID" };
            base.CacheMetadata(metadata);
        }

        protected override void Execute(NativeActivityContext context)
        {
            // Stores the full name back into BookMark, e.g. "u1" plus "T1" gives "u1T1", so Cancel
            // later reads the full name.
            context.SetValue(BookMark, context.GetValue(BookMark) + TaskTmpID);
            context.CreateBookmark(context.GetValue(BookMark), new BookmarkCallback(OnResumeBookmark));
        }

        void OnResumeBookmark(NativeActivityContext context, Bookmark bookmark, object obj)
        {
            // The resume payload must be SubmitData; any other type throws here, and the Abort
            // policy then aborts the instance.
            var submitData = (SubmitData)obj;
            SubmitOption.Set(context, submitData.SubmitOption.WFTaskOptionValue);
            TaskID.Set(context, submitData.SubmitStatus.TaskInstanceID);
        }

        protected override void Cancel(NativeActivityContext context)
        {
            lock (Cancelled) Cancelled.Add(context.GetValue(BookMark));
            base.Cancel(context);
        }
    }

    public class CYSwitchActivity : CodeActivity
    {
        /// <summary>
        /// Static, so it is shared across tests and read at execution time.
        /// </summary>
        public static string Route;

        public string TaskTmpID { get; set; }
        public string TaskTmpName { get { return DisplayName; } set { DisplayName = value; } }
        public int TimeLimit { get; set; }
        public OutArgument<string> SignSummary { get; set; }

        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            // An unset SignSummary binds by VB name to SignSummaryResult in the enclosing
            // workflow.
            if (SignSummary == null) SignSummary = new VisualBasicReference<string> { ExpressionText = "SignSummaryResult" };
            base.CacheMetadata(metadata);
        }

        protected override void Execute(CodeActivityContext context) { context.SetValue(SignSummary, Route); }
    }

    public class EndActivity : NativeActivity
    {
        public static readonly List<string> Ended = new List<string>();

        public InArgument<string> Summary { get; set; }

        protected override void Execute(NativeActivityContext context)
        {
            // A null summary falls back to the instance id, so Ended always gets some entry for
            // the run.
            lock (Ended) Ended.Add(context.GetValue(Summary) ?? context.WorkflowInstanceId.ToString());
        }
    }
}
