// Stand-in for System.Activities (see Activities.cs): the tracking types. A profile can be built and a
// participant added to a WorkflowApplication, but no tracking records are ever produced.
using System.Collections.ObjectModel;

namespace System.Activities.Tracking
{
    /// <summary>
    /// Profiles and queries here only hold data. The participant base declares only the abstract
    /// Track, whereas the library class also has virtual BeginTrack and EndTrack.
    /// </summary>
    public abstract class TrackingParticipant
    {
        protected TrackingParticipant() { }
        public virtual TrackingProfile TrackingProfile { get; set; }
        protected abstract void Track(TrackingRecord record, TimeSpan timeout);
    }

    public abstract class TrackingRecord
    {
        protected TrackingRecord(Guid instanceId) { InstanceId = instanceId; }
        public Guid InstanceId { get; private set; }
    }

    public class TrackingProfile
    {
        readonly Collection<TrackingQuery> queries = new Collection<TrackingQuery>();
        public TrackingProfile() { }
        public Collection<TrackingQuery> Queries { get { return queries; } }
    }

    public abstract class TrackingQuery
    {
        protected TrackingQuery() { }
    }

    public class WorkflowInstanceQuery : TrackingQuery
    {
        readonly Collection<string> states = new Collection<string>();
        public WorkflowInstanceQuery() { }
        public Collection<string> States { get { return states; } }
    }

    public class ActivityStateQuery : TrackingQuery
    {
        readonly Collection<string> states = new Collection<string>();
        readonly Collection<string> variables = new Collection<string>();
        readonly Collection<string> arguments = new Collection<string>();
        public ActivityStateQuery() { }
        public Collection<string> States { get { return states; } }
        public Collection<string> Variables { get { return variables; } }
        public Collection<string> Arguments { get { return arguments; } }
    }

    public sealed class FaultPropagationQuery : TrackingQuery
    {
        public FaultPropagationQuery() { }
        public string FaultHandlerActivityName { get; set; }
        public string FaultSourceActivityName { get; set; }
    }
}
