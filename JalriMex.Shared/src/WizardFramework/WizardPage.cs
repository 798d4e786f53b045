/*
 * UserControl base for one page of a wizard. It holds the page title and info text, the owning
 * WizardFrameForm and a link to the next page, and exposes virtual hooks that subclasses override
 * for the initialize, enter, leave and closing steps and for deciding whether Next and Finish can
 * be enabled.
 */
using System.Windows.Forms;

using System.ComponentModel;

namespace JalriMex.Shared.WizardFramework
{
    public class WizardPage : UserControl
    {
        string pageTitle = string.Empty;
        WizardFrameForm wizard = null;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Leaves Wizard null; only the other constructor sets it, and Wizard has no setter.
        /// </summary>
        public WizardPage()
            : this(null)
        { }

        public WizardPage(WizardFrameForm wizard)
        {
            InitializeComponent();
            this.wizard = wizard;
        }

        public string PageTitle
        {
            get { return pageTitle; }
            set { pageTitle = value; }
        }

        public string PageInfo { get; set; }

        public WizardFrameForm Wizard
        {
            get { return wizard; }
        }

        public virtual void OnInitializeWizardPage()
        { }

        public virtual void OnEnterWizardPage()
        { }

        public virtual void OnLeaveWizardPage(CancelEventArgs e, bool isForward)
        { }

        public virtual void OnWizardClosing(CancelEventArgs e)
        { }

        public virtual bool NextCanBeEnabled()
        {
            return true;
        }

        public virtual bool FinishCanBeEnabled()
        {
            // By default Finish follows NextCanBeEnabled, so a page overriding only that method
            // controls both.
            return NextCanBeEnabled();
        }

        /// <summary>
        /// Null until assigned; pages are chained through Next.
        /// </summary>
        WizardPage nextPage = null;

        public WizardPage Next
        {
            get { return nextPage; }
            set { nextPage = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizardPage));
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "WizardPage";
            this.Size = new System.Drawing.Size(400, 300);
        }
    }
}
