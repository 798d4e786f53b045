/*
 * Backs the form for one workflow task template. It loads the allowed task types and the stored
 * template in the background, exposes the template for binding, and saves it back through
 * BpmManager. The constructor runs GetTaskTypeListAction and then LoadTaskTemplateInfoAction on a
 * worker thread, each wrapped in the parent's busy indicator. UI-bound collections and message
 * boxes are reached through Dispatcher. Paired boolean properties act as radio choices and write
 * code letters ("D"/"H", "W"/"C") into the template. The commands keep the countersign and percent
 * regions, and the two dynamic flags, in step with the user's selections.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using JalriMex.BPMObject;
using Microsoft.Practices.Prism.Commands;
using JalriMex.ApplicationServices;
using System.Xml.Linq;
using System.IO;
using System.Windows.Controls;
using System.Windows;

namespace JalriMex.BPM.Base.TaskLib.ViewModels
{
    public class ActivityInfoViewModel : BaseViewModel
    {
        #region Fields
        private string taskTemplateId;
        /// <summary>
        /// Owner view model; it supplies the template ID and the busy indicator used around both
        /// loads.
        /// </summary>
        private readonly ActivitySettingMainViewModel ParentVm;
        private List<bool> bools;
        private Array countersignPassCondition;
        private ObservableCollection<EnumWFTaskTemplateType> tasktypelist;
        private WFTaskTemplate taskTemplate;
        private EnumWFTaskTemplateType selectedtasktype;
        private bool timeoutUnitIsDay, timeoutUnitIsHour;
        private bool timeoutoperateisworkday;
        private bool timeoutoperateiscalendar;
        private bool istasktemplatetypeenabled;
        private bool isshowhuiqianpassregion;
        private bool isshowpercentregion;
        #endregion

        #region 构造
        public ActivityInfoViewModel(ActivitySettingMainViewModel parentVm)
        {
            ParentVm = parentVm;
            // The ID is copied once here, so later changes to the parent's TaskTemplateID do not
            // change which template LoadTaskTemplateInfoAction fetches.
            taskTemplateId = parentVm.TaskTemplateID;
            IsTaskTemplateTypeEnabled = true;

            // The template load is a continuation that runs even when the type-list load faulted:
            // that failure is reported and loading still goes on. The last continuation fires only
            // when the first continuation itself throws, and it reports that error instead.
            Task.Factory.StartNew(() => GetTaskTypeListAction()).ContinueWith((task) =>
                {
                    if (task.Exception != null) ReportLoadError(task.Exception);
                    LoadTaskTemplateInfoAction();
                }).ContinueWith(task => ReportLoadError(task.Exception), TaskContinuationOptions.OnlyOnFaulted);
        }
        #endregion

        #region 属性
        /// <summary>
        /// Fixed two-item list, false then true, built on first read.
        /// </summary>
        public List<bool> Bools
        {
            get
            {
                if (bools == null)
                {
                    bools = new List<bool> { false, true };
                }
                return bools;
            }
        }
        /// <summary>
        /// Every EnumSignCheck value, read once through Enum.GetValues and cached for the
        /// pass-condition choices.
        /// </summary>
        public Array CountersignPassCondition
        {
            get
            {
                if (countersignPassCondition == null)
                {
                    countersignPassCondition = Enum.GetValues(typeof(EnumSignCheck));
                }
                return countersignPassCondition;
            }
        }
        /// <summary>
        /// Starts empty and is filled on the UI thread by GetTaskTypeListAction; nothing in this
        /// class removes items.
        /// </summary>
        public ObservableCollection<EnumWFTaskTemplateType> TaskTypeList
        {
            get
            {
                if (tasktypelist == null)
                {
                    tasktypelist = new ObservableCollection<EnumWFTaskTemplateType>();
                }
                return tasktypelist;
            }
        }
        public WFTaskTemplate TaskTemplate
        {
            get
            {
                // Until a stored template is loaded, reads get a default with IsDynamicNext on,
                // TimeLimitUnit "D" and OverTimeOperate "W". The field is assigned before the two
                // setters run because those setters read TaskTemplate back; assigning it
                // afterwards would re-enter this branch without end.
                if (taskTemplate == null)
                {
                    taskTemplate = new WFTaskTemplate { IsDynamicNext = true };
                    TimeOutUnitIsDay = true;
                    TimeOutOperateIsWorkday = true;
                }
                return taskTemplate;
            }
            set
            {
                // Reference comparison: the notification is raised only when a different instance
                // is assigned.
                if (taskTemplate != value)
                {
                    taskTemplate = value;
                    RaisePropertyChanged(() => TaskTemplate);
                }
            }
        }
        public EnumWFTaskTemplateType SelectedTaskType
        {
            get { return selectedtasktype; }
            set
            {
                if (selectedtasktype != value)
                {
                    selectedtasktype = value;
                    RaisePropertyChanged(() => SelectedTaskType);
                }
            }
        }

        /// <summary>
        /// Setting true writes "D" to TimeLimitUnit, even when the flag was already true. Setting
        /// false leaves the unit alone, so this and TimeOutUnitIsHour are set as a complementary
        /// pair, as LoadTaskTemplateInfoAction does.
        /// </summary>
        public bool TimeOutUnitIsDay
        {
            get { return timeoutUnitIsDay; }
            set
            {
                if (value)
                {
                    TaskTemplate.TimeLimitUnit = "D";
                }
                if (timeoutUnitIsDay != value)
                {
                    timeoutUnitIsDay = value;
                    RaisePropertyChanged(()=>TimeOutUnitIsDay);
                }
            }
        }
        public bool TimeOutUnitIsHour
        {
            get { return timeoutUnitIsHour; }
            set
            {
                if (value)
                {
                    TaskTemplate.TimeLimitUnit = "H";
                }
                if (timeoutUnitIsHour != value)
                {
                    timeoutUnitIsHour = value;
                    RaisePropertyChanged(() => TimeOutUnitIsHour);
                }
            }
        }
        /// <summary>
        /// Same pattern as the unit pair: true writes "W" to OverTimeOperate, false writes nothing,
        /// and TimeOutOperateIsCalendar is the partner that writes "C".
        /// </summary>
        public bool TimeOutOperateIsWorkday
        {
            get { return timeoutoperateisworkday; }
            set
            {
                if (value)
                {
                    TaskTemplate.OverTimeOperate = "W";
                }
                if (timeoutoperateisworkday != value)
                {
                    timeoutoperateisworkday = value;
                    RaisePropertyChanged(() => TimeOutOperateIsWorkday);
                }
            }
        }
        public bool TimeOutOperateIsCalendar
        {
            get { return timeoutoperateiscalendar; }
            set
            {
                if (value)
                {
                    TaskTemplate.OverTimeOperate = "C";
                }
                if (timeoutoperateiscalendar != value)
                {
                    timeoutoperateiscalendar = value;
                    RaisePropertyChanged(() => TimeOutOperateIsCalendar);
                }
            }
        }
        /// <summary>
        /// Set true in the constructor; nothing in this class sets it false.
        /// </summary>
        public bool IsTaskTemplateTypeEnabled
        {
            get
            {
                return istasktemplatetypeenabled;
            }
            set
            {
                if (istasktemplatetypeenabled != value)
                {
                    istasktemplatetypeenabled = value;
                    RaisePropertyChanged(()=>IsTaskTemplateTypeEnabled);
                }
            }
        }
        /// <summary>
        /// Every set first clears IsShowPercentRegion, then turns it back on only when the region
        /// is being shown and SignCheck is 条件表决. Hiding the countersign region therefore always
        /// hides the percent region too. Example: value true with any other SignCheck leaves the
        /// percent region hidden.
        /// </summary>
        public bool IsShowHuiQianPassRegion
        {
            get { return isshowhuiqianpassregion; }
            set
            {
                IsShowPercentRegion = false;
                if (value && taskTemplate.SignCheck == EnumSignCheck.条件表决)
                {
                    IsShowPercentRegion = true;
                }
                if (isshowhuiqianpassregion != value)
                {
                    isshowhuiqianpassregion = value;
                    RaisePropertyChanged(()=>IsShowHuiQianPassRegion);

                }
            }
        }
        public bool IsShowPercentRegion
        {
            get
            {
                return isshowpercentregion;
            }
            set
            {
                if (isshowpercentregion != value)
                {
                    isshowpercentregion = value;
                    RaisePropertyChanged(() => IsShowPercentRegion);
                }
            }
        }
        #endregion

        #region 命令
        private DelegateCommand selecttasktypecmd;
        public DelegateCommand SelectTaskTypeCmd
        {
            get
            {
                if (selecttasktypecmd == null)
                {
                    selecttasktypecmd = new DelegateCommand(() =>
                        {
                            var ss = SelectedTaskType;
                            // The cast maps the selected value into EnumWFTaskInstanceType by its
                            // underlying number, not by name.
                            TaskTemplate.WFTaskTemplateType = (EnumWFTaskInstanceType)ss;
                            // Only 会签节点 shows the pass-condition region; going through that setter
                            // also re-evaluates the percent region.
                            IsShowHuiQianPassRegion = ss == EnumWFTaskTemplateType.会签节点 ? true : false;
                        });
                }
                return selecttasktypecmd;
            }
        }

        private DelegateCommand selectpassconditioncmd;
        public DelegateCommand SelectPassConditionCmd
        {
            get
            {
                if (selectpassconditioncmd == null)
                {
                    selectpassconditioncmd = new DelegateCommand(() =>
                        {
                            // The percent region shows only for 条件表决 and is re-checked each time
                            // the pass condition changes.
                            IsShowPercentRegion = TaskTemplate.SignCheck == EnumSignCheck.条件表决 ? true : false;
                        });
                }
                return selectpassconditioncmd;
            }

        }

        private DelegateCommand<object> _jiaQianChangCmd;
        public DelegateCommand<object> JiaQianChangCmd
        {
            get
            {
                if (_jiaQianChangCmd == null)
                {
                    _jiaQianChangCmd = new DelegateCommand<object>(obj =>
                    {
                        var comBox = obj as ComboBox;
                        // The parameter is expected to be the ComboBox; any other object or null
                        // does nothing. When IsDynamicNext and IsDynamicSign are both on, this
                        // clears IsDynamicSign and pushes false back into the box, so this path
                        // never leaves both flags true.
                        if (comBox != null && TaskTemplate.IsDynamicNext && TaskTemplate.IsDynamicSign)
                        {
                            TaskTemplate.IsDynamicSign = false;
                            comBox.SelectedItem = TaskTemplate.IsDynamicSign;
                        }
                    });
                }
                return _jiaQianChangCmd;
            }
        }
        private DelegateCommand<object> _huiqianChangCmd;
        public DelegateCommand<object> HuiQianChangCmd
        {
            get
            {
                if (_huiqianChangCmd == null)
                {
                    _huiqianChangCmd = new DelegateCommand<object>(obj =>
                    {
                        var comBox = obj as ComboBox;
                        if (comBox != null && TaskTemplate.IsDynamicNext && TaskTemplate.IsDynamicSign)
                        {
                            // Mirror of JiaQianChangCmd: here IsDynamicNext is the flag that is
                            // turned off.
                            TaskTemplate.IsDynamicNext = false;
                            comBox.SelectedItem = TaskTemplate.IsDynamicNext;
                        }
                    });
                }
                return _huiqianChangCmd;
            }
        }
        #endregion

        #region Function
        private void GetTaskTypeListAction()
        {
            // The busy state is ended in finally, so a failed read does not leave the parent busy.
            ParentVm.StartBusy("加载任务类型...");
            try
            {
            const string taskTempleteptype = @"Templates\TaskTemplateType.xml";
            var path = Domain.BaseDirectory + taskTempleteptype;
            // A missing file is not treated as an error; the type list just stays empty.
            if (File.Exists(path))
            {
                var xElement = XElement.Load(path);
                // Each Type element anywhere under the root can add one entry. Enum.TryParse here
                // is case-sensitive and also accepts numeric text, and text that names no member
                // is skipped.
                foreach (var element in xElement.Descendants("Type"))
                {
                    EnumWFTaskTemplateType type;
                    // Dispatcher.Invoke blocks until the item is added on the UI thread, so the
                    // list is complete before the template-load continuation starts.
                    if (Enum.TryParse(element.Value, out type))
                        Dispatcher.Invoke(new Action(() =>
                        {
                            TaskTypeList.Add(type);
                        }));
                }
            }
            }
            finally
            {
            ParentVm.StopBusy();
            }

        }
        private void ReportLoadError(AggregateException ex)
        {
            // Flatten merges nested AggregateExceptions, and only the first inner exception's
            // message is shown. The box is raised through Dispatcher because this runs on a worker
            // thread.
            var message = ex.Flatten().InnerException.Message;
            Dispatcher.Invoke(new Action(() => MessageBox.Show(message)));
        }
        private void LoadTaskTemplateInfoAction()
        {
            ParentVm.StartBusy("加载任务信息...");
            try
            {

            // Only the first match's OriginalWFTaskTemplate is used; an unknown ID leaves the
            // getter's default template in place.
            var template = BpmManager.GetWFTaskTemplatesByIDs(taskTemplateId).Select(f => f.OriginalWFTaskTemplate).FirstOrDefault();
            if (template != null)
            {
                TaskTemplate = template;
                // SelectedTaskType is set directly, not through SelectTaskTypeCmd, so nothing is
                // written back into the template's type here.
                SelectedTaskType = (EnumWFTaskTemplateType)template.WFTaskTemplateType;

                // Anything other than "D", including null, counts as hours, and the
                // TimeOutUnitIsHour setter then rewrites TimeLimitUnit to "H". OverTimeOperate
                // works the same way: anything but "W" becomes "C".
                var time = TaskTemplate.TimeLimitUnit == "D" ? true : false;
                TimeOutUnitIsDay = time;
                TimeOutUnitIsHour = !time;
                var operate = TaskTemplate.OverTimeOperate == "W" ? true : false;
                TimeOutOperateIsWorkday = operate;
                TimeOutOperateIsCalendar = !operate;
                if ((EnumWFTaskTemplateType)template.WFTaskTemplateType == EnumWFTaskTemplateType.会签节点)
                {
                    IsShowHuiQianPassRegion = true;
                    if (template.SignCheck == EnumSignCheck.条件表决)
                    {
                        IsShowPercentRegion = true;
                    }
                }
                else
                {
                    // Non-countersign types hide both regions.
                    IsShowHuiQianPassRegion = IsShowPercentRegion = false;
                }
            }
            }
            finally
            {
            ParentVm.StopBusy();
            }
        }

        public void SaveTaskTemplateInfoAction()
        {
            // Sends the current TaskTemplate as a one-element update; if no stored template was
            // found, this is the default built by the getter.
            BpmManager.UpdateWFTaskTemplates(new[] { new BPMObjectWrapper.WFTaskTemplateWrapper(TaskTemplate) });
        }
        #endregion
    }
}
