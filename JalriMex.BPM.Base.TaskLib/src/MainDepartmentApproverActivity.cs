/*
 * Provides a designer template for approval by main departments. It builds a ParallelForEach over
 * the workflow variable MainDepartmentPermission and runs one AdvanceholderBookMarkActivity per
 * Approver. All branches are scheduled together, so several approvers can be waiting at once, and
 * the whole step completes only after every branch has completed.
 */
using System;
using System.Activities.Presentation;
using System.Windows;
using System.Activities.Statements;
using System.Activities;
using JalriMex.FormObject;
using JalriMex.AuthorizationObject;
using Microsoft.VisualBasic.Activities;
using System.Collections.Generic;



namespace JalriMex.BPM.Base.TaskLib
{
    public class MainDepartmentApproverActivity : IActivityTemplateFactory
    {
        public Activity Create(DependencyObject target)
        {
            // ParallelForEach starts every item's body right away instead of waiting for the
            // previous one, unlike the ForEach template.
            ParallelForEach<Approver> parallelForEach = new ParallelForEach<Approver>();
            parallelForEach.Values = new VisualBasicValue<IEnumerable<Approver>>
            {
                ExpressionText = "MainDepartmentPermission"
            };
            ActivityAction<Approver> ac = new ActivityAction<Approver>();

            ac.Argument = new DelegateInArgument<Approver> { Name = "item" };

            AdvanceholderBookMarkActivity act = new AdvanceholderBookMarkActivity()
            {
                TaskTmpName = "主责审批",
                TaskTmpID = System.Guid.NewGuid().ToString(),
                TimeLimit = 0,
                TimeLimitUnit = "天"
            };

            // Every branch is tied to the same ParentWFtaskInstanceID variable, so all approval
            // tasks created here share one parent task.
            act.ParentWFTaskID = new VisualBasicValue<string>
            {
                ExpressionText = "ParentWFtaskInstanceID"
            };

            act.Department = new VisualBasicValue<string>
            {
                ExpressionText = "item.DeptID"
            };

            act.Duty = new VisualBasicValue<string>
            {
                ExpressionText = "item.DutyID"
            };

            act.Person = new VisualBasicValue<string>
            {
                ExpressionText = "item.UserID"
            };

            // The bookmark name is DeptID, DutyID and UserID joined. For example "D1" + "P2" +
            // "U3" gives "D1P2U3", so two approvers get different bookmarks only when these joined
            // strings differ.
            act.BookMark = new VisualBasicValue<string>
            {
                ExpressionText = "item.DeptID" + " + " + "item.DutyID" + " + " + "item.UserID"
            };

            ac.Handler = act;
            parallelForEach.Body = ac;
            parallelForEach.DisplayName = "主责部门审批";

            return parallelForEach;
        }
    }
}
