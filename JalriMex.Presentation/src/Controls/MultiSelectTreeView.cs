/*
 * Tree view that draws its own three-state tag images instead of native check boxes, and keeps the
 * check states of parents and children in step. The constructor loads checked, unchecked and
 * half-checked images from the runtime theme. A click on a node's state image goes through
 * SelectNode, which sets that node, then walks up through UpdateParentState and down through
 * UpdateChildState inside one BeginUpdate/EndUpdate pair. Checked records selection, and
 * StateImageIndex tells full selection from half selection.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace JalriMex.Presentation.Controls
{    
   public class MultiSelectTreeView : SageTreeView
    {
        private const int WM_PAINT = 0x000F;
        private int checkedIndex;
        private int uncheckedIndex;
        private int halfcheckedIndex;
        private ImageList imageList = null;
        private Theme theme;

       public MultiSelectTreeView() {
            BuildImageList();
        }

        private void BuildImageList()
        {
            theme = PresentationServiceContainer.GetService<ThemeService>().RuntimeTheme;
            imageList = new ImageList();
            this.StateImageList = imageList;
            // Each index is read from Count just before its Add, so it matches the new image's
            // position: checked 0, unchecked 1, half-checked 2.
            checkedIndex = imageList.Images.Count;
            imageList.Images.Add(theme.GetPixel16Image("Tag_Checked.png"));
            uncheckedIndex = imageList.Images.Count;
            imageList.Images.Add(theme.GetPixel16Image("Tag_UnChecked.png"));
            halfcheckedIndex = imageList.Images.Count;
            imageList.Images.Add(theme.GetPixel16Image("Tag_HalfChecked.png"));
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            if (e.Node != null)
            {
                // Only hits whose location includes the StateImage flag toggle the node. The
                // toggle is based on Checked, so clicking a half-checked node (Checked true)
                // unchecks it and all its descendants.
                TreeViewHitTestInfo hitTestInfo =  this.HitTest(e.X, e.Y);//HitTest鼠标点击位置
                if ((hitTestInfo.Location & TreeViewHitTestLocations.StateImage) > 0)
                {
                    SelectNode(e.Node, !e.Node.Checked);
                }
            }
        }      

        protected override void WndProc(ref Message m)
        {
            // Runs before base.WndProc so that new state images are already in place when the
            // native control paints.
            if (m.Msg == WM_PAINT)
            {
                UpdateVisibleNodeStateImage();
            }           

            base.WndProc(ref m);
        }

        protected override void Dispose(bool disposing)
        {            
            if (imageList != null)
            {
                imageList.Dispose();
                imageList = null;
            }

            base.Dispose(disposing);
        }

        private void UpdateVisibleNodeStateImage()
        {
            // Walks from TopNode through NextVisibleNode for up to VisibleCount + 1 nodes, and
            // stops early when no further node is visible.
            TreeNode headNode = this.TopNode;
            for (int i = 0; i <= this.VisibleCount; i++)
            {
                if (headNode == null)
                    return;
                // With indices 0, 1 and 2, the last three branches keep the current value. The net
                // effect is that a node with no state image (-1) gets the unchecked one.
                if (headNode.StateImageIndex == -1)
                    headNode.StateImageIndex = uncheckedIndex;
                else if (headNode.StateImageIndex == 0)
                    headNode.StateImageIndex = checkedIndex;
                else if (headNode.StateImageIndex == 1)
                    headNode.StateImageIndex = uncheckedIndex;
                else if (headNode.StateImageIndex == 2)
                    headNode.StateImageIndex = halfcheckedIndex;
                headNode = headNode.NextVisibleNode;
            }            
        }

        /****
* 节点图片选中状态变化时的三大规则:
*   1、当该节点被选中, 
*       ①它的所有儿子节点都被选中, 并且图片状态为选中;
*       ②它的父节点被关联选中, 但图片状态是否选中取决于其他兄弟节点。
*   2、当该节点取消选中,
*       ①它的所有儿子节点都被取消选中;
*       ②它的父节点的选中状态和图片状态都根据其他兄弟节点决定。
*   3、当该节点的图片状态从选中转为非选中
*       ①如果其没有子节点, 则它的父节点状态也会从选中切换为半选状态。
*       ②如果其有子节点, 则它的所有子节点状态都会从选中切换为非选中, 并且它的父节点状态也会从选中切换为半选状态。
*/     
                private void SelectNode(TreeNode node, bool isSelected)
        {
            // Suspends redraw while the recursive updates change many nodes.
            this.BeginUpdate();
            if (isSelected)
            {
                node.Checked = true;                
                node.StateImageIndex = checkedIndex;
            }
            else
            {
                node.Checked = false;            
                node.StateImageIndex = uncheckedIndex;
            }
            this.SelectedNode = node;

            //向上影响树节点选中状态，父节点状态
            UpdateParentState(this.SelectedNode, isSelected);
            //向下影响树节点选中状态，子节点状态
            UpdateChildState(this.SelectedNode, isSelected);

            this.EndUpdate();
        }

        /// <summary>
        /// Recomputes the parent from all its children, then moves one level up. With 3 children: 2
        /// checked gives Checked true with the half image, 3 checked gives the full image, and 0
        /// checked gives unchecked.
        /// </summary>
        private void UpdateParentState(TreeNode node, bool isSelected)
        {
            if (node.Parent == null)
                return;

            bool haveChecked = false;
            bool halfChecked = false;
            int checkedNodeCount = 0;
            foreach (TreeNode brotherNode in node.Parent.Nodes)
            {
                if (brotherNode.Checked)
                {
                    haveChecked = true;
                    // A checked child that shows the half image makes the parent show half too,
                    // even when every child is checked.
                    if (brotherNode.StateImageIndex == halfcheckedIndex)
                        halfChecked = true;
                    checkedNodeCount++;
                }
            }

            if (haveChecked)
            {
                if (checkedNodeCount == node.Parent.Nodes.Count)
                {
                    node.Parent.Checked = true;
                    if (halfChecked)
                        node.Parent.StateImageIndex = halfcheckedIndex;
                    else
                        node.Parent.StateImageIndex = checkedIndex;
                }
                else
                {
                    node.Parent.Checked = true;
                    node.Parent.StateImageIndex = halfcheckedIndex;
                }
            }
            else
            {
                node.Parent.Checked = false;
                node.Parent.StateImageIndex = uncheckedIndex;
            }
            // Recursion ends once a root-level parent has been updated.
            if (node.Parent.Level != 0)
            {
                UpdateParentState(node.Parent, isSelected);
            }
        }
        /// <summary>
        /// Depth-first over every descendant, giving each one the same Checked value and the
        /// matching full image. Any half state below is overwritten.
        /// </summary>
        private void UpdateChildState(TreeNode node, bool isSelected)
        {
            foreach (TreeNode childNode in node.Nodes)
            {
                if (isSelected)
                {
                    childNode.Checked = true;
                    childNode.StateImageIndex = checkedIndex;
                }
                else
                {
                    childNode.Checked = false;
                    childNode.StateImageIndex = uncheckedIndex;
                }
                UpdateChildState(childNode, isSelected);
            }
        }

        /// <summary>
        /// Hides TreeView.CheckBoxes with a plain auto-property, so setting it through this type
        /// only stores a value and never turns on native check boxes.
        /// </summary>
        [Browsable(false)]
        public bool CheckBoxes { get; set; }
    }    
}
