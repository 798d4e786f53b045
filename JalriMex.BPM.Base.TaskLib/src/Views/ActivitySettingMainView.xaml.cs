/*
 * Builds the activity settings window with an ActivitySettingMainViewModel as its DataContext.
 * Each of the three constructors decides which menu items the view model shows. The first two then
 * open the info page through the view model's MenuCmd, which only happens when the info menu is
 * shown.
 */
using System.Windows.Controls;

namespace JalriMex.BPM.Base.TaskLib.Views {
    /// <summary>
    /// 活动选项设置主界面
    /// </summary>
    public partial class ActivitySettingMainView : BaseWindow {
        /// <summary>
        /// 活动选项设置主界面
        /// </summary>
        /// <param name="taskTemplateId">当前的taskId</param>
        public ActivitySettingMainView(string taskTemplateId, bool flag) {
            InitializeComponent();
            this.DataContext = new JalriMex.BPM.Base.TaskLib.ViewModels.ActivitySettingMainViewModel(taskTemplateId, flag);
            OpenInfoPage();
        }

        /// <summary>
        /// When onlyShowInfo is true, the approve, approve record, form, option and certification
        /// menus are hidden, and the info menu keeps whatever the view model gave it.
        /// </summary>
        public ActivitySettingMainView(string taskTemplateId, bool flag, bool onlyShowInfo) {
            InitializeComponent();
            ViewModels.ActivitySettingMainViewModel viewModel = new ViewModels.ActivitySettingMainViewModel(taskTemplateId, flag);
            if (onlyShowInfo) {
                viewModel.IsShowApproveMenu = viewModel.IsShowApproveRecordMenu = viewModel.IsShowFormMenu = viewModel.IsShowOptionenu = viewModel.IsShowCertificationMenu = false;
            }
            this.DataContext = viewModel;
            OpenInfoPage();
        }

        /// <summary>
        /// The info, option and certification menus are always hidden here, so OpenInfoPage is not
        /// called and no page is opened at start.
        /// </summary>
        public ActivitySettingMainView(string taskTemplateId, bool flag, bool showApprove, bool showApproveRecord, bool showForm) {
            InitializeComponent();
            ViewModels.ActivitySettingMainViewModel viewModel = new ViewModels.ActivitySettingMainViewModel(taskTemplateId, flag);
            viewModel.IsShowInfoMenu = viewModel.IsShowOptionenu = viewModel.IsShowCertificationMenu = false;
            viewModel.IsShowApproveMenu = showApprove;
            viewModel.IsShowApproveRecordMenu = showApproveRecord;
            viewModel.IsShowFormMenu = showForm;
            this.DataContext = viewModel;
        }

        /// <summary>
        /// 基本信息 opens checked: its page gets its view model as a click on its menu item would give it.
        /// </summary>
        private void OpenInfoPage() {
            // The cast needs DataContext to hold an ActivitySettingMainViewModel, so every caller
            // must assign DataContext before calling this method.
            var viewModel = (ViewModels.ActivitySettingMainViewModel)DataContext;
            if (viewModel.IsShowInfoMenu) {
                // The two elements are passed together as an object array, in the form MenuCmd
                // takes from a menu click.
                viewModel.MenuCmd.Execute(new object[] { infoView, mActivityInfoView });
            }
        }
    }
}
