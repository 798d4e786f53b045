/*
 * Builds a preconfigured parallel countersign step for the workflow designer. The designer calls
 * Create and gets a ParallelForEach that runs one AdvanceholderBookMarkActivity per approver at
 * the same time. Visual Basic expressions supply the approver list and the parent task ID, and
 * they are evaluated at run time against names that must be in scope in the host workflow. Each
 * branch binds its department, duty, person and workflow IDs to the current item.
 */
namespace JalriMex.BPM.Base.TaskLib
{
    using System;
    using System.Activities;
    using System.Activities.Presentation;
    using System.Activities.Statements;
    using System.Collections.Generic;
    using System.Windows;
    using JalriMex.FormObject;
    using Microsoft.VisualBasic.Activities;

    /// <summary>
    /// Implementing IActivityTemplateFactory makes the designer insert the whole returned activity
    /// tree, not a bare activity.
    /// </summary>
    public class AdvanceholderCountersignActivity : IActivityTemplateFactory
    {
        /// <summary>
        /// Create does not use target. Each call generates a new Guid, so each dropped instance
        /// gets its own TaskTmpID, and every parallel branch of that instance shares it.
        /// </summary>
        public Activity Create(DependencyObject target)
        {
            // Each branch's bookmark name joins the item's OrgID, DutyID and UserID with no
            // separator. For example, "A", "B" and "C" give "ABC".
            return new ParallelForEach<Approver>
            {
                Values = new VisualBasicValue<IEnumerable<Approver>>
                {
                    ExpressionText = "MainLeaderPermission"
                },
                Body = new ActivityAction<Approver>
                {
                    Argument = new DelegateInArgument<Approver>("item"),
                    Handler = new AdvanceholderBookMarkActivity
                    {
                        TaskTmpName = "分管领导审批",
                        TaskTmpID = Guid.NewGuid().ToString(),
                        TimeLimit = 0,
                        TimeLimitUnit = "天",
                        ParentWFTaskID = new VisualBasicValue<string>
                        {
                            ExpressionText = "ParentWFtaskInstanceID"
                        },
                        Department = new VisualBasicValue<string>
                        {
                            ExpressionText = "item.OrgID"
                        },
                        Duty = new VisualBasicValue<string>
                        {
                            ExpressionText = "item.DutyID"
                        },
                        Person = new VisualBasicValue<string>
                        {
                            ExpressionText = "item.UserID"
                        },
                        WorkFolwID = new VisualBasicValue<string>
                        {
                            ExpressionText = "item.TaskTemplateID"
                        },
                        BookMark = new VisualBasicValue<string>
                        {
                            ExpressionText = "item.OrgID + item.DutyID + item.UserID"
                        }
                    }
                },
                DisplayName = "分管领导会审"
            };
        }
    }
}
