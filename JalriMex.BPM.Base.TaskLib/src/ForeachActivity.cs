/*
 * Provides a designer template that builds a sequential ForEach over the workflow variable
 * OtherPermission, the list the switch activity's OtherPermissionList binds to by default. Each
 * WFStatus item runs one BookmarkActivity whose department, duty and person come from that item.
 * Items are handled one after another, so each bookmark step must finish before the next one is
 * created.
 */
using System;
using System.Activities.Presentation;
using System.Windows;
using System.Activities.Statements;
using System.Activities;
using JalriMex.AuthorizationObject;
using JalriMex.BPMObject;
using Microsoft.VisualBasic.Activities;
using System.Collections.Generic;
using JalriMex.FormObject;



namespace JalriMex.BPM.Base.TaskLib
{
    public class ForEachActivity : IActivityTemplateFactory
    {
        public Activity Create(DependencyObject target)
        {
            // ForEach runs its body once per element and only moves on when the current body
            // completes.
            ForEach<WFStatus> forEach = new ForEach<WFStatus>();
            forEach.Values = new VisualBasicValue<IEnumerable<WFStatus>>
            {
                ExpressionText = "OtherPermission"
            };
            ActivityAction<WFStatus> ac = new ActivityAction<WFStatus>();

            // The name "item" must match the prefix used in every VisualBasic expression below, or
            // they would not compile.
            ac.Argument = new DelegateInArgument<WFStatus> { Name = "item" };

            BookmarkActivity act = new BookmarkActivity()
            {
                TaskTmpName = "业务节点",
                TaskTmpID = System.Guid.NewGuid().ToString(),
                TimeLimit = 0,
                TimeLimitUnit = "天"
            };


            act.Department = new VisualBasicValue<string>
            {
                ExpressionText = "item.OrgID"
            };

            act.Duty = new VisualBasicValue<string>
            {
                ExpressionText = "item.DutyID"
            };

            act.Person = new VisualBasicValue<string>
            {
                ExpressionText = "item.UserID"
            };

            // In VB, + joins the three strings, so an item with OrgID "A", DutyID "B" and UserID
            // "C" gets the bookmark name "ABC".
            act.BookMark = new VisualBasicValue<string>
            {
                ExpressionText = "item.OrgID" + " + " + "item.DutyID" + " + " + "item.UserID"
            };

            ac.Handler = act;
            forEach.Body = ac;
            forEach.DisplayName = "动态串行包";


            return forEach;
        }
    }
}
