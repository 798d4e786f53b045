/*
 * Runs a linked chain of wizard pages in one dialog. Each page is added to pagePanel the first
 * time it is shown and is kept there, so it is initialized only once. Next pushes the current page
 * onto history, and Back pops it, so Back retraces exactly the path taken. Every Back, Next or
 * Finish first asks the current page through OnLeaveWizardPage, which can veto the move. Finish
 * closes with OK, and Cancel lets an ICancelablePage react before closing with Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalriMex.Shared.WizardFramework
{
    /// <summary>
    /// Wizard dialog. It shows FirstPage, then each page's Next in turn, with Back, Next, Finish and
    /// Cancel, and calls the pages' hooks. A page is initialized when it is first shown.
    /// </summary>
    public class WizardFrameForm : Form
    {
        /// <summary>
        /// This must be set before the form loads, because OnLoad passes it straight to ShowPage,
        /// which dereferences it.
        /// </summary>
        WizardPage firstPage = null;
        WizardPage currentPage = null;
        /// <summary>
        /// Holds the pages passed on the way forward; it never contains the current page, and its
        /// count decides whether Back is enabled.
        /// </summary>
        Stack<WizardPage> history = new Stack<WizardPage>();
        WizardInputs inputs = new WizardInputs();

        private Panel headerPanel;
        private Label titleLabel;
        private Label infoLabel;
        private Panel pagePanel;
        private FlowLayoutPanel buttonPanel;
        private Button backButton;
        private Button nextButton;
        private Button finishButton;
        private Button cancelButton;

        public WizardFrameForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The page shown first; the others follow through WizardPage.Next.
        /// </summary>
        public WizardPage FirstPage
        {
            get { return firstPage; }
            set { firstPage = value; }
        }

        /// <summary>
        /// The input the pages collect.
        /// </summary>
        public WizardInputs Inputs
        {
            get { return inputs; }
        }

        /// <summary>
        /// Enables the buttons for the current page: Back once a page lies behind, Next where the
        /// page has a Next and NextCanBeEnabled, Finish on the last page when FinishCanBeEnabled.
        /// A page calls this when its input changes.
        /// </summary>
        public void UpdateButtons()
        {
            backButton.Enabled = history.Count > 0;
            // Next and Finish exclude each other: a page with a Next never enables Finish,
            // whatever FinishCanBeEnabled returns.
            nextButton.Enabled = currentPage.Next != null && currentPage.NextCanBeEnabled();
            finishButton.Enabled = currentPage.Next == null && currentPage.FinishCanBeEnabled();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ShowPage(firstPage);
        }

        /// <summary>
        /// Every page shown so far may keep the wizard open.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Only pages already added to pagePanel are asked, so pages never reached get no call.
            // Base runs first, so FormClosing handlers see e before the pages do.
            foreach (WizardPage page in pagePanel.Controls)
            {
                page.OnWizardClosing(e);
            }
        }

        private void ShowPage(WizardPage page)
        {
            // This check makes OnInitializeWizardPage run only on a page's first visit. Later
            // visits by Back or Next reuse the same control with its state.
            if (!pagePanel.Controls.Contains(page))
            {
                page.Dock = DockStyle.Fill;
                pagePanel.Controls.Add(page);
                page.OnInitializeWizardPage();
            }
            if (currentPage != null)
            {
                // The old page is hidden, not removed, so its input survives.
                currentPage.Visible = false;
            }
            currentPage = page;
            titleLabel.Text = page.PageTitle;
            infoLabel.Text = page.PageInfo;
            page.Visible = true;
            page.OnEnterWizardPage();
            // The buttons are updated last, so they reflect any changes OnEnterWizardPage made.
            UpdateButtons();
        }

        private bool LeavePage(bool isForward)
        {
            CancelEventArgs e = new CancelEventArgs();
            currentPage.OnLeaveWizardPage(e, isForward);
            // The move goes ahead only if the page left Cancel false.
            return !e.Cancel;
        }

        private void backButton_Click(object sender, EventArgs e)
        {
            if (LeavePage(false))
            {
                ShowPage(history.Pop());
            }
        }

        private void nextButton_Click(object sender, EventArgs e)
        {
            if (LeavePage(true))
            {
                history.Push(currentPage);
                // currentPage is pushed before ShowPage replaces it. Next is enabled only when a
                // Next exists, so the page passed here is not null.
                ShowPage(currentPage.Next);
            }
        }

        private void finishButton_Click(object sender, EventArgs e)
        {
            // Finish also leaves the last page forward, so that page can validate and veto
            // closing.
            if (LeavePage(true))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Cancel skips OnLeaveWizardPage, so a page cannot veto it there; OnWizardClosing can
            // still keep the form open.
            ICancelablePage cancelable = currentPage as ICancelablePage;
            if (cancelable != null)
            {
                cancelable.OnCancel();
            }
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private Button CreateButton(string name, string text, EventHandler click)
        {
            Button button = new Button();
            button.Name = name;
            button.Size = new Size(80, 25);
            button.Text = text;
            button.Click += click;
            return button;
        }

        /// <summary>
        /// The buttons are added Cancel first because the panel flows right to left, which shows
        /// them as Back, Next, Finish, Cancel from left to right. pagePanel is added before the
        /// docked bars so that its Fill takes only the space they leave.
        /// </summary>
        private void InitializeComponent()
        {
            this.headerPanel = new Panel();
            this.titleLabel = new Label();
            this.infoLabel = new Label();
            this.pagePanel = new Panel();
            this.buttonPanel = new FlowLayoutPanel();
            this.backButton = CreateButton("backButton", "< 上一步", new EventHandler(backButton_Click));
            this.nextButton = CreateButton("nextButton", "下一步 >", new EventHandler(nextButton_Click));
            this.finishButton = CreateButton("finishButton", "完成", new EventHandler(finishButton_Click));
            this.cancelButton = CreateButton("cancelButton", "取消", new EventHandler(cancelButton_Click));
            this.SuspendLayout();

            this.titleLabel.AutoSize = true;
            this.titleLabel.Font = new Font(this.Font, FontStyle.Bold);
            this.titleLabel.Location = new Point(12, 10);
            this.titleLabel.Name = "titleLabel";
            this.infoLabel.AutoSize = true;
            this.infoLabel.Location = new Point(24, 32);
            this.infoLabel.Name = "infoLabel";
            this.headerPanel.BackColor = Color.White;
            this.headerPanel.Controls.Add(this.titleLabel);
            this.headerPanel.Controls.Add(this.infoLabel);
            this.headerPanel.Dock = DockStyle.Top;
            this.headerPanel.Height = 56;
            this.headerPanel.Name = "headerPanel";

            this.pagePanel.Dock = DockStyle.Fill;
            this.pagePanel.Name = "pagePanel";

            this.buttonPanel.Controls.AddRange(new Control[] { this.cancelButton, this.finishButton, this.nextButton, this.backButton });
            this.buttonPanel.Dock = DockStyle.Bottom;
            this.buttonPanel.FlowDirection = FlowDirection.RightToLeft;
            this.buttonPanel.Height = 40;
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Padding = new Padding(6);

            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(520, 400);
            this.Controls.Add(this.pagePanel);
            this.Controls.Add(this.buttonPanel);
            this.Controls.Add(this.headerPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizardFrameForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
