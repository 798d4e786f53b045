/*
 * TreeView subclass that hooks every item container it generates and re-raises that item's
 * Expanded and Collapsed routed events through plain CLR events. The tree itself is passed as the
 * sender, and the original event args are passed unchanged, so handlers can still reach the item
 * through OriginalSource.
 */
using System.Windows.Controls;
using System.Windows;


namespace JalriMex.BPM.Base.TaskLib.TreeCore
{
    public class Tree : TreeView
    {
        public event RoutedEventHandler Expanded;
        public event RoutedEventHandler Collapsed;

        /// <summary>
        /// Overriding container creation is what lets each generated TreeViewItem be wired up
        /// before it is used.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            TreeViewItem item = new TreeViewItem();
            item.Expanded += new RoutedEventHandler((s, e) => { this.RaiseEvent(this.Expanded, s, e); });
            item.Collapsed += new RoutedEventHandler((s, e) => { this.RaiseEvent(this.Collapsed, s, e); });

            return item;
        }

        /// <summary>
        /// A null handler means there are no subscribers, so the event is dropped.
        /// </summary>
        private void RaiseEvent(RoutedEventHandler handler, object sender, RoutedEventArgs e)
        {
            if (handler != null)
                handler(this, e);
        }
    }
}
