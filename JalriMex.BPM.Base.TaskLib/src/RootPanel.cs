/*
 * Defines the root workflow container: at run time it publishes the instance ID and then runs its
 * child activities one after another, and at design time it acts as a template factory that builds
 * the standard root. The standard root is a Flowchart followed by an EndActivity, and the template
 * also registers named dynamic arguments on the designer's root model. CacheMetadata rebinds the
 * panel's input arguments to VB expressions that name those same dynamic arguments, which is how
 * values passed to the workflow reach the panel. Sequencing state lives in the lastIndex
 * implementation variable, which Execute starts and ChildComplete advances.
 */
using System;
using System.Collections.Generic;
using System.Activities;
using System.ComponentModel;
using System.Windows.Markup;
using Microsoft.VisualBasic.Activities;
using Microsoft.VisualBasic;
using System.Activities.Statements;
using System.Collections.ObjectModel;
using JalriMex.BPMObject;
using System.Activities.Presentation;
using System.Activities.Presentation.Model;
using JalriMex.FormObject;
using System.Windows;

namespace JalriMex.BPM.Base.TaskLib
{
    /// <summary>
    /// 顺序容器
    /// </summary>
    [Designer(typeof(RootPanelDesigner))]
    public class RootPanel : NativeActivity, IActivityTemplateFactory
    {
        #region 属性

        #region 入口参数

        /// <summary>
        /// Like the other inputs below, this value is replaced in CacheMetadata by an expression
        /// naming a dynamic workflow argument, so any binding typed into the property grid does not
        /// survive metadata caching.
        /// </summary>
        [DisplayName("启动部门")]
        [Description("..")]
        [Category("02 传入绑定")]
        [System.ComponentModel.Browsable(true)]
        public InArgument<string> StartDepartmentNo { get; set; }

        [DisplayName("启动职责")]
        [Description("..")]
        [Category("02 传入绑定")]
        [System.ComponentModel.Browsable(true)]
        public InArgument<string> StartDutyNo { get; set; }

        [DisplayName("启动人员")]
        [Description("..")]
        [Category("02 传入绑定")]
        [System.ComponentModel.Browsable(true)]
        public InArgument<string> StartPersonNo { get; set; }


        [DisplayName("下一个部门")]
        [Description("..")]
        [Category("02 传入绑定")]
        [System.ComponentModel.Browsable(true)]
        public InArgument<string> NextDepartmentNo { get; set; }

        [DisplayName("下一个职责")]
        [Description("..")]
        [Category("02 传入绑定")]
        [System.ComponentModel.Browsable(true)]
        public InArgument<string> NextDutyNo { get; set; }

        [DisplayName("下一个人员")]
        [Description("..")]
        [Category("02 传入绑定")]
        [System.ComponentModel.Browsable(true)]
        public InArgument<string> NextPersonNo { get; set; }

        [DisplayName("其它权限列表")]
        [Description("..")]
        [Category("02 传入绑定")]
        [System.ComponentModel.Browsable(true)]
        public InArgument<List<WFStatus>> OtherPermissionList { get; set; }

        [DisplayName("表单")]
        [Description("..")]
        [Category("02 传入绑定")]
        [System.ComponentModel.Browsable(true)]
        public InArgument<List<FormTemplateItem>> FormIndicatorValues { get; set; }

        #endregion

        #region 出口参数

        /// <summary>
        /// Execute sets this to the running workflow's instance ID before any child is scheduled.
        /// </summary>
        [DisplayName("流程实例ID")]
        [Description("..")]
        [Category("01 传出绑定")]
        [System.ComponentModel.Browsable(true)]
        public OutArgument<string> WorkflowInstanceID { get; set; }

        [DisplayName("流程模板ID")]
        [Description("..")]
        [Category("01 传出绑定")]
        [System.ComponentModel.Browsable(true)]
        public OutArgument<string> WFTempleteID { get; set; }


        #endregion

        /// <summary>
        /// Children run in list order; CacheMetadata registers this collection as the panel's child
        /// activities.
        /// </summary>
        Collection<Activity> activities;
        [Browsable(false)]
        public Collection<Activity> Activities
        {
            get { return activities; }
        }
        /// <summary>
        /// Registered as public variables, so the children can see them.
        /// </summary>
        Collection<Variable> variables;
        [DependsOn("Variables")]
        [Browsable(false)]
        public Collection<Variable> Variables
        {
            get { return variables; }
        }

        /// <summary>
        /// Holds the position of the child that is currently running. It starts at 0, which matches
        /// the first child that Execute schedules.
        /// </summary>
        Variable<int> lastIndex;
        /// <summary>
        /// A single delegate instance, built once in the constructor and reused for every child
        /// after the first.
        /// </summary>
        CompletionCallback onChildComplete;

        #endregion

        #region 构造函数
        /// <summary>
        /// The collections and the index variable are created here because both the designer and
        /// the runtime read them before any metadata is cached.
        /// </summary>
        public RootPanel()
        {
            variables = new Collection<Variable>();
            activities = new Collection<Activity>();
            lastIndex = new Variable<int> { Default = 0 };
            onChildComplete = new CompletionCallback(ChildComplete);
        }

        #endregion

        protected override void Execute(NativeActivityContext context)
        {
            try
            {
                // The ID arrives as a Guid and is passed on as its string form.
                string instanceID = context.WorkflowInstanceId.ToString();

                this.WorkflowInstanceID.Set(context, instanceID);

                // With no children the panel schedules nothing and completes right after setting
                // the instance ID.
                if (Activities.Count > 0)
                {
                    // Only the first child starts here; each later child is scheduled from
                    // ChildComplete when the one before it finishes.
                    context.ScheduleActivity(Activities[0], new CompletionCallback(ChildComplete));
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Registers children, public variables and the private index, after overwriting every
        /// input argument with a fixed VB expression.
        /// </summary>
        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            // The expression texts must match the dynamic property names that Create adds, for
            // example NextDepartment, or the expressions fail to resolve when the workflow is
            // validated or run.
            this.NextDepartmentNo = new VisualBasicValue<string>()
            {
                ExpressionText = "NextDepartment"
            };

            this.NextDutyNo = new VisualBasicValue<string>()
            {
                ExpressionText = "NextDuty"
            };
            this.NextPersonNo = new VisualBasicValue<string>()
            {
                ExpressionText = "NextPerson"
            };

            this.StartDepartmentNo = new VisualBasicValue<string>()
            {
                ExpressionText = "StartDepartment"
            };

            this.StartDutyNo = new VisualBasicValue<string>()
            {
                ExpressionText = "StartDuty"
            };
            this.StartPersonNo = new VisualBasicValue<string>()
            {
                ExpressionText = "StartPerson"
            };

            this.OtherPermissionList = new VisualBasicValue<List<WFStatus>>()
            {
                ExpressionText = "OtherPermission"
            };

            this.FormIndicatorValues = new VisualBasicValue<List<FormTemplateItem>>()
            {
                ExpressionText = "Form"
            };


            // Both collections are declared explicitly so the runtime treats Activities as
            // children and Variables as visible to them.
            metadata.SetChildrenCollection(activities);
            metadata.SetVariablesCollection(variables);
            base.CacheMetadata(metadata);
            // An implementation variable is private to this activity, so children cannot read or
            // change the sequencing index.
            metadata.AddImplementationVariable(lastIndex);
        }

        /// <summary>
        /// Runs each child strictly one after another. For example, with three children,
        /// completions raise the index to 1 and then 2. The third completion computes 3, schedules
        /// nothing, and the panel completes. Completion status is not checked, so a child that was
        /// canceled or faulted still advances the sequence unless the panel itself is being canceled.
        /// </summary>
        protected void ChildComplete(NativeActivityContext context, ActivityInstance completedInstance)
        {
            // When the panel is being canceled, no further child is scheduled and the panel marks
            // itself canceled.
            if (context.IsCancellationRequested)
            {
                context.MarkCanceled();
                return;
            }
            // A value at or beyond Activities.Count schedules nothing, so the panel completes once
            // no child is pending.
            int index = lastIndex.Get(context) + 1;
            if (index < Activities.Count)
            {
                context.ScheduleActivity(Activities[index], this.onChildComplete);
                lastIndex.Set(context, index);
            }
        }

        /// <summary>
        /// Only the base behavior runs here; any child that is still running is left to the
        /// runtime's default cancellation.
        /// </summary>
        protected override void Cancel(NativeActivityContext context)
        {
            base.Cancel(context);
        }


        /// <summary>
        /// Expects target to be a WorkflowViewElement whose root model item has a Properties
        /// collection, because the dynamic arguments are added there rather than to the returned
        /// panel.
        /// </summary>
        public Activity Create(DependencyObject target)
        {
            RootPanel root = new RootPanel()
            {
                DisplayName = "流程",
            }; 

            #region 核心处理流程

            Flowchart flow = new Flowchart()
            {
                DisplayName = "主业务流程",
            };
            // The main flowchart goes first so that it runs before the end step.
            root.Activities.Add(flow);

            #endregion

            EndActivity end = new EndActivity()
            {
                DisplayName = "完成"
            };
            // Added second, so EndActivity runs only after the flowchart completes.
            root.Activities.Add(end);

            // The cast with as yields null for any other target type, and the next line then
            // throws.
            WorkflowViewElement view = target as WorkflowViewElement;
            ModelItemCollection items = view.ModelItem.Root.Properties["Properties"].Collection;

            #region 动态属性

            // Each argument added below becomes a workflow-level argument. The input names Start*,
            // Next*, OtherPermission and Form are the ones CacheMetadata and
            // ParallelForEachActivity refer to by name.
            DynamicActivityProperty inStartDepartment = new DynamicActivityProperty
            {
                Name = "StartDepartment",
                Type = typeof(InArgument<string>)
            };
            items.Add(inStartDepartment);

            DynamicActivityProperty inStartDuty = new DynamicActivityProperty
            {
                Name = "StartDuty",
                Type = typeof(InArgument<string>)
            };
            items.Add(inStartDuty);

            DynamicActivityProperty inStartPerson = new DynamicActivityProperty
            {
                Name = "StartPerson",
                Type = typeof(InArgument<string>)
            };
            items.Add(inStartPerson);

            DynamicActivityProperty inNextDepartment = new DynamicActivityProperty
            {
                Name = "NextDepartment",
                Type = typeof(InArgument<string>)
            };
            items.Add(inNextDepartment);

            DynamicActivityProperty inNextDuty = new DynamicActivityProperty
            {
                Name = "NextDuty",
                Type = typeof(InArgument<string>)
            };
            items.Add(inNextDuty);

            DynamicActivityProperty inNextPerson = new DynamicActivityProperty
            {
                Name = "NextPerson",
                Type = typeof(InArgument<string>)
            };
            items.Add(inNextPerson);

            DynamicActivityProperty inOtherPermission = new DynamicActivityProperty
            {
                Name = "OtherPermission",
                Type = typeof(InArgument<List<WFStatus>>)
            };

            items.Add(inOtherPermission);


            DynamicActivityProperty inMainDepartmentPermission = new DynamicActivityProperty
            {
                Name = "MainDepartmentPermission",
                Type = typeof(InArgument<List<Approver>>)
            };

            items.Add(inMainDepartmentPermission);


            DynamicActivityProperty inIsLump = new DynamicActivityProperty
            {
                Name = "IsLump",
                Type = typeof(InArgument<string>)
            };

            items.Add(inIsLump);


            DynamicActivityProperty inForm = new DynamicActivityProperty
            {
                Name = "Form",
                Type = typeof(InArgument<List<FormTemplateItem>>)
            };

            items.Add(inForm);

            // These outputs declare the workflow's returned submission data; nothing in the panel
            // itself assigns them.
            DynamicActivityProperty outSubmitDepartment = new DynamicActivityProperty
            {
                Name = "SubmitDepartment",
                Type = typeof(OutArgument<string>)
            };
            items.Add(outSubmitDepartment);

            DynamicActivityProperty outSubmitDuty = new DynamicActivityProperty
            {
                Name = "SubmitDuty",
                Type = typeof(OutArgument<string>)
            };
            items.Add(outSubmitDuty);

            DynamicActivityProperty outSubmitPerson = new DynamicActivityProperty
            {
                Name = "SubmitPerson",
                Type = typeof(OutArgument<string>)
            };
            items.Add(outSubmitPerson);

            DynamicActivityProperty outSubmitOption = new DynamicActivityProperty
            {
                Name = "SubmitOption",
                Type = typeof(OutArgument<string>)
            };
            items.Add(outSubmitOption);


            DynamicActivityProperty outFormValue = new DynamicActivityProperty
            {
                Name = "FormValue",
                Type = typeof(OutArgument<double>)
            };
            items.Add(outFormValue);

            #endregion

            // The returned panel holds two children, while its arguments get their final
            // expressions when CacheMetadata runs.
            return root;
        }
    }
}
