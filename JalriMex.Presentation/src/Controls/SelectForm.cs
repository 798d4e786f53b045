/*
 * Holds a cancellable event-argument type and a combo box whose drop-down list is kept closed.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;

namespace JalriMex.Presentation.Controls
{
    public class SelectEventArgs : EventArgs
    {
        public SelectEventArgs()
        {

        }

        bool isCancel;

        /// <summary>
        /// Defaults to false; this is the only data the arguments carry.
        /// </summary>
        public bool IsCancel
        {
            get
            {
                return isCancel;
            }
            set
            {
                isCancel = value;
            }
        }
    }

    class  NoListCombox : ComboBox
    {
        public NoListCombox()
        {            
            DroppedDown = false;
        }


        /// <summary>
        /// Base is not called, so the MouseDown and MouseUp events are not raised, and the list is
        /// forced closed on each press and release.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            DroppedDown = false;            
        }
        
        protected override void OnMouseUp(MouseEventArgs e)
        {
            DroppedDown = false;            
        }
    }
}
