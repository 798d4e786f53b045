/*
 * Two Control extensions: ShowForm replaces what a container holds with a form shown inside it,
 * and ClearControls removes and disposes every child of a control.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalriMex.ERP.Utility
{
    /// <summary>
    /// 在MDI中嵌入容器、显示业务窗口
    /// </summary>
    public static class FrmBaseExtension
    {
        public static void ShowForm(this Form _this, Control ctl, Form frm)
        {
            // Controls.Clear removes the previous content without disposing it.
            ctl.Controls.Clear();
            _this.IsMdiContainer = true;
            frm.MdiParent = _this;
            // TopLevel must be false before Parent is set, because a top-level form cannot be
            // added to another control.
            frm.TopLevel = false;
            frm.Parent = ctl;
            frm.Dock = DockStyle.Fill;
            frm.Size = ctl.Size;
            frm.Show();
        }

        public static void ClearControls(this Control _this)
        {
            // Always takes index 0, because each Remove shifts the remaining children down. The
            // loop ends only when the collection is empty, so the final Clear finds nothing left.
            while (_this.Controls.Count > 0)
            {
                Control control = _this.Controls[0];
                _this.Controls.Remove(control);
                control.Dispose();
                control = null;
            }
            _this.Controls.Clear();
        }
    }
}
