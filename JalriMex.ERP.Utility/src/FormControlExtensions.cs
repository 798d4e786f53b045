/*
 * Collects controls of a given type from a control collection, either from its direct members only
 * or from the whole tree beneath it. Find makes the result list and _Find fills it depth-first,
 * adding each control before its descendants.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalriMex.ERP.Utility
{
    public static class FormControlExtensions
    {
        public static List<TChild> Find<TChild>(this Control.ControlCollection controlCollection, bool searchAllChildren = false) where TChild : Control
        {
            List<TChild> children = new List<TChild>();
            _Find(controlCollection, ref children, searchAllChildren);
            return children;
        }

        private static void _Find<TChild>(Control.ControlCollection controlCollection, ref List<TChild> children, bool searchAllChildren = false) where TChild : Control
        {
            foreach (var ctl in controlCollection)
            {
                if (ctl is TChild)
                    children.Add((TChild)ctl);

                // With searchAllChildren set, a control's children are searched whether or not the
                // control itself matched.
                if (((Control)ctl).Controls.Count > 0 & searchAllChildren)
                    _Find(((Control)ctl).Controls, ref children, searchAllChildren);
            }
        }
    }
}
