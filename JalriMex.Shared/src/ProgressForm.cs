/*
 * Shows a background task's progress bar and message log in a fixed dialog, and allows cancelling
 * when the task runner permits it. Reports from worker threads go through InvokeOnUI, which runs
 * them on the UI thread and waits for them to finish. When first shown, the form sets AutoEvent,
 * the signal the task waits for before it starts. AutoEvent must therefore be assigned before the
 * form is shown.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using JalriMex.Shared.MessageManage;

namespace JalriMex.Shared
{
    /// <summary>
    /// 任务进度框：显示 TaskRunner 后台任务的进度和消息，允许时可取消任务。
    /// </summary>
    public class ProgressForm : Form, IMessageReport
    {
        private ProgressBar progressBar;
        private TextBox messageBox;
        private Button cancelButton;

        public ProgressForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 进度框显示后置位；后台任务等它置位后才开始执行。
        /// </summary>
        public AutoResetEvent AutoEvent { get; set; }

        /// <summary>
        /// 当前进度
        /// </summary>
        public int Progress
        {
            get { return progressBar.Value; }
        }

        /// <summary>
        /// 设置进度最大值
        /// </summary>
        public void SetMaxProgress(int max)
        {
            InvokeOnUI(() => progressBar.Maximum = max);
        }

        public void RefreshProgress(object reporter, int progress)
        {
            // ProgressBar.Value throws if progress is outside Minimum to Maximum, so
            // SetMaxProgress must come first for values above the default maximum of 100.
            InvokeOnUI(() => progressBar.Value = progress);
        }

        public void ReportWrite(object reporter, object subreport, MessageType messageType, string message, Exception ex)
        {
            InvokeOnUI(() => messageBox.AppendText(message + Environment.NewLine));
        }

        public void Clear()
        {
            InvokeOnUI(() => messageBox.Clear());
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            cancelButton.Enabled = TaskRunner.TaskRunnerInstance.AllowCancel;
            // The event is set after Cancel is enabled, so the task starts only once the dialog is
            // visible and ready.
            AutoEvent.Set();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // The button is disabled at once so a second click cannot request cancellation again.
            cancelButton.Enabled = false;
            TaskRunner.TaskRunnerInstance.CancelTask();
        }

        /// <summary>
        /// 后台线程的汇报转到界面线程执行。
        /// </summary>
        private void InvokeOnUI(Action action)
        {
            if (InvokeRequired)
            {
                // Invoke blocks the calling thread until the UI thread has run the action.
                Invoke(action);
            }
            else
            {
                action();
            }
        }

        private void InitializeComponent()
        {
            this.progressBar = new ProgressBar();
            this.messageBox = new TextBox();
            this.cancelButton = new Button();
            this.SuspendLayout();

            this.progressBar.Location = new Point(12, 12);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(376, 23);

            this.messageBox.Location = new Point(12, 44);
            this.messageBox.Multiline = true;
            this.messageBox.Name = "messageBox";
            this.messageBox.ReadOnly = true;
            this.messageBox.ScrollBars = ScrollBars.Vertical;
            this.messageBox.Size = new Size(376, 110);

            this.cancelButton.Location = new Point(313, 163);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 25);
            this.cancelButton.Text = "取消";
            this.cancelButton.Click += new EventHandler(cancelButton_Click);

            this.Text = SR.LoadingMessage;
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ClientSize = new Size(400, 200);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.messageBox);
            this.Controls.Add(this.cancelButton);
            this.Name = "ProgressForm";
            this.ResumeLayout(false);
        }
    }
}
