/*
 * Shows WPF windows and WinForms forms as children of one native window handle given at
 * construction. WPF windows get that handle as owner through WindowInteropHelper. WinForms forms
 * use a NativeWindow wrapper that takes the handle just for the call and releases it in a finally
 * block. Each form is centered on screen, kept off the taskbar and opened in normal state before
 * it is shown.
 */
using System;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Interop;

namespace JalriMex.Presentation
{
    public class DialogService : IPresentationService, IDisposable
    {
        /// <summary>
        /// Implements IWin32Window, so the raw handle can be passed as the owner to WinForms Show
        /// and ShowDialog.
        /// </summary>
        private NativeWindow dialogOwner;
        private IntPtr ownerHandle;
        /// <summary>
        /// True only while dialogOwner holds ownerHandle; each finally block resets it.
        /// </summary>
        private bool isAssigned = false;

        public DialogService() : this(IntPtr.Zero)
        {
        }

        public DialogService(IntPtr hwnd)
        {
            ownerHandle = hwnd;
            dialogOwner = new NativeWindow();
        }


        public void ShowWPFDialog(Window form)
        {
           WindowInteropHelper helper = new WindowInteropHelper(form);
           // The owner is set before ShowDialog so the window opens already owned by the handle.
           helper.Owner = ownerHandle;
            form.ShowDialog();
        }

        public DialogResult ShowModalDialog(Form form)
        {
            try
            {
                if (!isAssigned)
                {
                    dialogOwner.AssignHandle(ownerHandle);
                    isAssigned = true;
                }

                form.StartPosition = FormStartPosition.CenterScreen;
                form.ShowInTaskbar = false;
                form.WindowState = FormWindowState.Normal;

                // Blocks until the form closes; the finally then releases the handle without
                // destroying the external window.
                return form.ShowDialog(dialogOwner);
            }
            finally
            {
                dialogOwner.ReleaseHandle();
                isAssigned = false;
            }
        }
        public void ShowModelessDialog(Form form)
        {
            try
            {
                if (!isAssigned)
                {
                    dialogOwner.AssignHandle(ownerHandle);
                    isAssigned = true;
                }

                form.StartPosition = FormStartPosition.CenterScreen;
                form.ShowInTaskbar = false;
                form.WindowState = FormWindowState.Normal;

                // Show returns at once, so the handle is released while the form may still be
                // open.
                form.Show(dialogOwner);
            }
            finally
            {
                dialogOwner.ReleaseHandle();
                isAssigned = false;
            }
        }



        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Reached only through the public Dispose, which passes true.
                dialogOwner.DestroyHandle();
                dialogOwner = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
