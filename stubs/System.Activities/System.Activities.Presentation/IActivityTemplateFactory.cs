// Stand-in for the .NET Framework's System.Activities.Presentation, which Mono lacks: only the
// interface that every JalriMex activity implements, so that those classes load at run time. The
// designer itself (WorkflowDesigner and the rest) never runs here.
using System.Windows;

namespace System.Activities.Presentation
{
    public interface IActivityTemplateFactory
    {
        Activity Create(DependencyObject target);
    }
}
