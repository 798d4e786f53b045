/*
 * Builds one demo window from the themed JalriMex controls and wires each of them to the status
 * label at the bottom. That label shows the last node button, checked permissions, menu item, task
 * outcome or wizard result. Main registers the theme service before the form is constructed and
 * the dialog service after, once the form has a window handle to give it. One button runs a
 * five-step task with progress and cancellation. The other opens a two-page wizard whose pages
 * pass the entered name through the wizard's Inputs dictionary.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using JalriMex.ERP.Model;
using JalriMex.Presentation;
using JalriMex.Presentation.Controls;
using JalriMex.Shared;
using JalriMex.Shared.WizardFramework;

namespace WinFormsExample
{
    /// <summary>
    /// 示例程序：一个窗口里的 018 主题控件，021 的任务进度框和向导，022 的菜单项。
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            PresentationServiceContainer.AddService(new ThemeService());
            MainForm form = new MainForm();
            // Reading form.Handle creates the window handle before Application.Run shows the form.
            PresentationServiceContainer.AddService(new DialogService(form.Handle));
            Application.Run(form);
        }
    }

    class MainForm : Form
    {
        Label status = new Label { Dock = DockStyle.Bottom, Height = 24, TextAlign = ContentAlignment.MiddleLeft };
        MultiSelectTreeView checkTree = new MultiSelectTreeView { Dock = DockStyle.Fill };

        public MainForm()
        {
            Text = "JalriMex WinForms 示例";
            ClientSize = new Size(860, 520);

            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 40, Padding = new Padding(4) };
            foreach (string caption in new[] { "待办", "已办", "草稿" })
            {
                NodeButton node = new NodeButton { Caption = caption, Size = new Size(60, 30) };
                node.AfterSelected += (s, e) => status.Text = "NodeButton: " + ((NodeButton)s).Caption;
                bar.Controls.Add(node);
            }
            bar.Controls.Add(CreateButton("运行任务", RunTask));
            bar.Controls.Add(CreateButton("新建流程…", RunWizard));

            SageTreeView tree = new SageTreeView { Dock = DockStyle.Top, Height = 200 };
            tree.Nodes.Add("组织").Nodes.AddRange(new[] { new TreeNode("财务部"), new TreeNode("人事部"), new TreeNode("信息部") });
            tree.ExpandAll();
            checkTree.Nodes.Add("权限").Nodes.AddRange(new[] { new TreeNode("查看"), new TreeNode("编辑"), new TreeNode("审批") });
            checkTree.ExpandAll();
            // Only the children of the first root are scanned, so the checked state of 权限 itself
            // never appears in the list.
            checkTree.AfterCheck += (s, e) => status.Text = "已选: " + string.Join(", ",
                checkTree.Nodes[0].Nodes.Cast<TreeNode>().Where(n => n.Checked).Select(n => n.Text));
            Panel left = new Panel { Dock = DockStyle.Left, Width = 200 };
            // WinForms docks controls from the last added back to the first, so tree, added after
            // checkTree, takes the top 200 pixels and checkTree fills the rest of the panel.
            left.Controls.Add(checkTree);
            left.Controls.Add(tree);

            DataTable table = new DataTable();
            table.Columns.Add("部门");
            table.Columns.Add("姓名");
            table.Columns.Add("职务");
            table.Rows.Add("财务部", "张伟", "会计");
            table.Rows.Add("人事部", "李娜", "专员");
            table.Rows.Add("财务部", "王芳", "出纳");
            table.Rows.Add("信息部", "刘洋", "工程师");
            SageGridView grid = new SageGridView { Dock = DockStyle.Fill, ContextMenuStrip = CreateMenu() };

            // By the same rule status is laid out first at the bottom, then bar at the top and
            // left at the side, and grid, added first, fills what remains.
            Controls.Add(grid);
            Controls.Add(left);
            Controls.Add(bar);
            Controls.Add(status);
            grid.GroupBy(new BindingSource(table, null), "部门");
        }

        SageButton CreateButton(string text, Action click)
        {
            SageButton button = new SageButton { Text = text, Size = new Size(100, 30) };
            button.Click += (s, e) => click();
            return button;
        }

        /// <summary>
        /// 表格的右键菜单，菜单项取自 022 的 MenuEntity。
        /// </summary>
        SageContextMenuStrip CreateMenu()
        {
            SageContextMenuStrip menu = new SageContextMenuStrip();
            foreach (MenuEntity entity in new[] { new MenuEntity { Name = "查看", Code = "View" }, new MenuEntity { Name = "导出", Code = "Export" } })
            {
                // Each lambda captures its own entity, since a foreach variable is fresh on every
                // pass, so clicking 导出 shows Export.
                menu.Items.Add(entity.Name, entity.Image, (s, e) => status.Text = "菜单: " + entity.Code);
            }
            return menu;
        }

        void RunTask()
        {
            TaskRunner runner = TaskRunner.TaskRunnerInstance;
            runner.RunAction(() =>
            {
                // The loop ends early once IsCancelPending turns true, and after each one-second
                // step reports i of 5, e.g. 3 of 5 after about three seconds.
                for (int i = 1; i <= 5 && !runner.IsCancelPending; i++)
                {
                    Thread.Sleep(1000);
                    runner.ReportProgress(this, i, 5);
                    runner.ReportMessage(this, "第 " + i + " 步完成");
                }
            }, true, true);
            // An error message wins over cancellation, and 任务结束 is shown only when neither
            // applies.
            status.Text = runner.LastError != null ? runner.LastError.Message : runner.IsCancelPending ? "任务已取消" : "任务结束";
        }

        void RunWizard()
        {
            WizardFrameForm wizard = new WizardFrameForm { Text = "新建流程" };
            NamePage first = new NamePage(wizard);
            first.Next = new SummaryPage(wizard);
            wizard.FirstPage = first;
            // Inputs["Name"] is filled by NamePage when that page is left; SummaryPage relies on
            // it when entered, and the status line relies on it after OK.
            if (wizard.ShowDialog(this) == DialogResult.OK)
            {
                status.Text = "已创建流程: " + wizard.Inputs["Name"];
            }
        }
    }

    class NamePage : WizardPage
    {
        TextBox name = new TextBox { Location = new Point(24, 40), Width = 300 };

        public NamePage(WizardFrameForm wizard) : base(wizard)
        {
            PageTitle = "第一步";
            PageInfo = "输入流程名称";
            Controls.Add(new Label { Text = "流程名称:", Location = new Point(24, 16), AutoSize = true });
            Controls.Add(name);
            // Each edit asks the wizard to refresh its buttons, and NextCanBeEnabled gives false
            // while the box is empty.
            name.TextChanged += (s, e) => Wizard.UpdateButtons();
        }

        public override bool NextCanBeEnabled() { return name.Text.Length > 0; }

        /// <summary>
        /// The name is stored whichever way the page is left, since isForward is ignored.
        /// </summary>
        public override void OnLeaveWizardPage(CancelEventArgs e, bool isForward) { Wizard.Inputs["Name"] = name.Text; }
    }

    class SummaryPage : WizardPage
    {
        Label summary = new Label { Location = new Point(24, 16), AutoSize = true };

        public SummaryPage(WizardFrameForm wizard) : base(wizard)
        {
            PageTitle = "第二步";
            PageInfo = "确认后点击完成";
            Controls.Add(summary);
        }

        public override void OnEnterWizardPage() { summary.Text = "将创建流程: " + Wizard.Inputs["Name"]; }
    }
}
