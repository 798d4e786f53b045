// Interim, until the WPF issue brings 006's designers (the *Designer.xaml, ApproveActivity.xaml and
// SignActivity.xaml files with their code-behind): the names that the activities' [Designer]
// attributes give. The designers' own partial classes join these; the WPF issue deletes this file.
namespace JalriMex.BPM.Base.TaskLib
{
    public partial class AccreditationActivityDesigner { }
    public partial class ApproveActivity { }
    public partial class CYSwitchDesigner { }
    public partial class CallChildFlowActivityDesigner { }
    public partial class CreateBudgeVerActivityDesigner { }
    public partial class EndActivityDesigner { }
    public partial class EndChildActivityDesigner { }
    public partial class RootPanelDesigner { }
    public partial class SignActivity { }
}
