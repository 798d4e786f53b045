/*
 * Provides a toolbox template that expands into a ParallelForEach over WFStatus entries, running
 * one countersign bookmark activity per entry at the same time. The collection and each task's
 * routing fields are VB expressions evaluated at run time, so they resolve only where
 * OtherPermission and ParentWFtaskInstanceID are in scope.
 */
using System;
using System.Collections.Generic;
using System.Activities.Presentation;
using System.Activities;
using Microsoft.VisualBasic.Activities;
using System.Activities.Statements;
using JalriMex.BPMObject;
using System.Windows;

namespace JalriMex.BPM.Base.TaskLib
{
    /// <summary>
    /// 动态并行包
    /// </summary>
    public class ParallelForEachActivity : IActivityTemplateFactory
    {
        public Activity Create(DependencyObject target)
        {
            ParallelForEach<WFStatus> paralle = new ParallelForEach<WFStatus>();
            // The values expression names OtherPermission, the dynamic argument that
            // RootPanel.Create registers, so this template binds only inside a workflow that
            // declares it.
            paralle.Values = new VisualBasicValue<IEnumerable<WFStatus>>()
            {
                ExpressionText = "OtherPermission",
            };
            // Each iteration binds the current entry to item. Department, duty and person come
            // from its OrgID, DutyID and UserID, and the bookmark name joins the three, so two
            // entries with equal IDs produce the same bookmark text. TaskTmpID is a fresh GUID for
            // each Create call.
            paralle.Body = new ActivityAction<WFStatus>()
            {
                Argument = new DelegateInArgument<WFStatus>("item"),
                Handler = new AdvanceholderBookMarkActivity()
                {
                    TaskTmpName = "会签节点",
                    TaskTmpID = Guid.NewGuid().ToString(),
                    ParentWFTaskID = new VisualBasicValue<string>()
                    {
                        ExpressionText = "ParentWFtaskInstanceID"
                    },
                    Department = new VisualBasicValue<string>()
                    {
                        ExpressionText = "item.OrgID"
                    },
                    Duty = new VisualBasicValue<string>()
                    {
                        ExpressionText = "item.DutyID"
                    },
                    Person = new VisualBasicValue<string>()
                    {
                        ExpressionText = "item.UserID"
                    },
                    BookMark = new VisualBasicValue<string>()
                    {
                        ExpressionText = "item.OrgID + item.DutyID + item.UserID"
                    },
                    TaskType=new VisualBasicValue<EnumWFTaskInstanceType>()
                    {
                        ExpressionText = "EnumWFTaskInstanceType.Countersign"
                    },
                    TimeLimit = 0,
                    TimeLimitUnit = "天"
                }
            };

            paralle.DisplayName = "动态并行包";
            return paralle;
        }
    }
}
