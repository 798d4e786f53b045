/*
 * Defines a view model derived from BaseViewModel whose only member is an empty parameterless
 * constructor.
 */
using JalriMex.AuthorizationObjectWrapper;
using JalriMex.BPMObjectWrapper;
using Microsoft.Practices.Prism.Commands;

namespace JalriMex.BPM.Base.TaskLib.ViewModels
{
    public class ActivityCertificationViewModel : BaseViewModel
    {
        public ActivityCertificationViewModel()
        {
        }
    }
}
