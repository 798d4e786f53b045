/*
 * Prism command behavior that runs its command each time the Tree raises Expanded. The command
 * parameter is an object array holding the bound parameters first, then the DataContext of the
 * expanded item. Expanded.cs creates the behavior and sets Command and BandingParams on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using System.Windows;
using System.Windows.Controls;

namespace JalriMex.BPM.Base.TaskLib.TreeCore

{
    /// <summary>
    /// 树形视图的展开行为
    /// </summary>
    public class TreeExpandedBehavior : CommandBehaviorBase<Tree>
    {
        public object BandingParams { get; set; }
        public TreeExpandedBehavior(Tree tree) : base (tree)
        {
            tree.Expanded += new RoutedEventHandler(tree_Expanded);
        }
        
        /// <summary>
        /// 展开TreeVIew
        /// </summary>
        void tree_Expanded(object sender, RoutedEventArgs e)
        {
            // For example, BandingParams = new object[]{a, b} and an item bound to node give {a,
            // b, node}; a non-array x gives {x, node}; null gives {node}.
            List<object> bandingParams = new List<object>();
            if (this.BandingParams != null)
            {
                // Only the outer array is flattened; an array nested inside it is added as a
                // single element.
                if (this.BandingParams is Array)
                {
                    Array arr = (Array)this.BandingParams;
                    foreach (var p in arr)
                    {
                        bandingParams.Add(p);
                    }
                }
                else
                {
                    bandingParams.Add(this.BandingParams);
                }

            }
            bandingParams.Add((e.OriginalSource as TreeViewItem).DataContext);
            this.CommandParameter = bandingParams.ToArray();
            // ExecuteCommand from the base class uses the CommandParameter assigned just above, so
            // the parameter must be set first.
            this.ExecuteCommand();       
        }
    }
}
