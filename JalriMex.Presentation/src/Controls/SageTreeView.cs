/*
 * Owner-drawn TreeView that takes its background, text and selection colours from a named theme
 * style and paints each node's label itself. Pressing on an unselected node's label marks it as
 * pre-selected, drawn with the selection style plus a dotted outline. The node becomes selected
 * only if the button is released over that same label, and losing mouse capture or any selection
 * change drops the mark. During drag-and-drop, the node under the pointer is highlighted the same
 * way. Win32 messages push the background colour and double buffering to the native control.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using JalriMex.Presentation.Styles;
using System.Drawing.Drawing2D;

namespace JalriMex.Presentation.Controls
{
    [ToolboxBitmap(typeof(TreeView))]
    public class SageTreeView : TreeView
    {

        /// <summary>
        /// Pressed but not yet selected node. Set in OnMouseDown, cleared on mouse up, capture
        /// change or AfterSelect, and read by OnDrawNode.
        /// </summary>
        TreeNode preSelectedNode = null;
        TreeNode dragOverNode = null;

        public SageTreeView()
        {            
            // Only the text is owner-drawn, so OnDrawNode paints labels while the native control
            // draws lines, buttons and images.
            base.DrawMode = TreeViewDrawMode.OwnerDrawText;
            base.HideSelection = false;
            base.ItemHeight = 20;

            BorderStyle = BorderStyle.None;
            base.BackColor = defaultBackgroundColor;

            // Goes through the setter, where null becomes "TreeView". Because styleName starts as
            // null the names differ, so the style is loaded here, before any node can be drawn.
            StyleName = null;

            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true );
            // UserPaint is enabled only when Win32.IsWinVista is false. OnPaint then renders the
            // native content itself.
            if (!Win32.IsWinVista)
            {
                SetStyle(ControlStyles.UserPaint, true);
            }
        }
        #region 样式          

        string styleName;        

        static Color defaultBackgroundColor = Color.White; 

        [DefaultValue("TreeView")]
        public string StyleName
        {
            get
            {
                return styleName;
            }
            set
            {
                // Null or empty resolves to "TreeView". The theme is queried only when the
                // resolved name differs from the current one.
                string styleN = (String.IsNullOrEmpty(value)) ? "TreeView" : value;
                if (String.Compare(styleName, styleN) != 0)
                {
                    styleName = styleN;
                    TreeViewStyle = PresentationServiceContainer.GetService<ThemeService>().RuntimeTheme.GetStyle<TreeViewStyle>(styleName);
                }
            }
        }

        TreeViewStyle treeViewStyle;
        [Browsable(false)]
        public TreeViewStyle TreeViewStyle
        {
            get
            {
                return treeViewStyle;
            }
            set
            {
                treeViewStyle = value;
                // An empty style colour falls back to white, and BackColor is assigned only if it
                // is not already white.
                if (!treeViewStyle.BackgroundColor.IsEmpty)
                {
                    base.BackColor = treeViewStyle.BackgroundColor;
                }
                else
                {
                    if (base.BackColor != defaultBackgroundColor)
                    {
                        base.BackColor = defaultBackgroundColor;
                    }
                }

                Invalidate();
            }
        }
        #endregion

        #region 重载属性 界面绑定
        /// <summary>
        /// These get-only properties hide the base setters, so code typed as SageTreeView and the
        /// designer cannot change the values set in the constructor. BackColor still changes
        /// through TreeViewStyle.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public new TreeViewDrawMode DrawMode { get { return base.DrawMode; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public new Boolean HideSelection { get { return base.HideSelection; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public new Int32 ItemHeight { get { return base.ItemHeight; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public new Color BackColor { get { return base.BackColor; } }
        #endregion

        #region 事件处理
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A press records the node only when the node is unselected and the point lies inside
            // its text bounds. A press on the indent, on the expand button or on the selected node
            // records nothing.
            TreeNode selectedNode = GetNodeAt(e.Location);
            if (null != selectedNode)
            {
                if (!selectedNode.IsSelected)//不选中时，显示FocusRectangle
                {
                    if (selectedNode.Bounds.Contains(e.Location))
                    {
                        preSelectedNode = selectedNode;
                    }                   
                }
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (preSelectedNode != null)
            {
                TreeNode selectedNode = GetNodeAt(e.Location);
                // Selects only when the release is over the same node's text bounds. In every case
                // the mark is cleared, and the repaint removes the dotted outline.
                if (null != selectedNode && preSelectedNode == selectedNode)//只能弹起相同节点
                {
                    if (selectedNode.Bounds.Contains(e.Location))
                    {
                        SelectedNode = selectedNode;
                    }
                }

                preSelectedNode = null;
                Invalidate();
            }

            base.OnMouseUp(e);
        }

        protected override void OnMouseCaptureChanged(EventArgs e)
        {
            if (preSelectedNode != null)
            {
                preSelectedNode = null;
                Invalidate();
            }

            base.OnMouseCaptureChanged(e);
        }

        /// <summary>
        /// Clears the mark however the selection changed, including from the keyboard or from code.
        /// </summary>
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            if (preSelectedNode != null)
            {
                preSelectedNode = null;
                Invalidate();
            }

            base.OnAfterSelect(e);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            // Base runs first, so DragOver handlers have set Effect before it is read here.
            base.OnDragOver(drgevent);

            if (drgevent.Effect != DragDropEffects.None)
            {
                // Drag coordinates are in screen space and must be converted before GetNodeAt.
                Point clientPoint = PointToClient(new Point(drgevent.X, drgevent.Y));
                dragOverNode = GetNodeAt(clientPoint);                
            }
            else
            {
                dragOverNode = null;
            }

            Win32.SendMessage(Handle, (int)Win32.TVM_SETBKCOLOR, 0, ColorTranslator.ToWin32(BackColor));            
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);

            dragOverNode = null;
            Win32.SendMessage(Handle, (int)Win32.TVM_SETBKCOLOR, 0, ColorTranslator.ToWin32(BackColor));      
        }

        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            Rectangle rc = e.Bounds;
            // Nodes with empty bounds draw nothing, but base.OnDrawNode still runs.
            if (rc.Width > 0 && rc.Height > 0)
            {
                rc.Width += 2;
                TreeNode node = e.Node;
                Color color = node.ForeColor;          

                string label = GraphicsUtils.FilterString(node.Text);
                Font nodeFont = (node.NodeFont != null) ? node.NodeFont : Font;
                SizeF layoutSize = TextRenderer.MeasureText(label, nodeFont);
                // Widens rc to the measured text plus 2. Example: bounds 50 wide with text
                // measured at 60 gives 52, then 62; the background fill below is then 62 + 4 per
                // character, which is 78 for a four-letter label.
                int width = (int)layoutSize.Width + 2;
                if (rc.Width < width)
                {
                    rc.Width = width;
                }

                // overrides problem with text overlapping when NodeFont is given
                GraphicsUtils.FillBackground(e.Graphics, new Rectangle(rc.X, rc.Y, rc.Width + label.Length * 4, rc.Height), BackColor);
                // must draw the selection rect since we're doing owner draw
                if (node.IsSelected || node==preSelectedNode ||node==dragOverNode)
                {
                    // With an empty SelectionStyle no highlight is drawn, but the selection text
                    // colour is still used.
                    if (!treeViewStyle.SelectionStyle.IsEmpty)
                    {
                        GraphicsUtils.RenderSelectionRectangle(e.Graphics, rc, treeViewStyle.SelectionStyle);                                
                        if (node == preSelectedNode && !node.IsSelected)
                        {
                            Rectangle rectangle = rc;
                            // Shrunk by one pixel each way so the outline's right and bottom edges
                            // stay inside rc.
                            --(rectangle.Width);
                            --(rectangle.Height);
                           GraphicsUtils.DrawRectangle(e.Graphics, rectangle,Color.Black,DashStyle.Dot);                            
                        }                                                               
                    }        

                    if (color.IsEmpty)
                    {
                        color = treeViewStyle.SelectionStyle.StyleColor.TextColor;
                    }
                }
                else
                {
                    if (color.IsEmpty)
                    {
                        color = treeViewStyle.TextColor;
                    }
                }
                GraphicsUtils.DrawString(e.Graphics, label, nodeFont, color, rc, TextFormatFlags.VerticalCenter);
            }
            base.OnDrawNode(e);
        }
        #endregion

        void UpdateExtendedStyles()
        {
            // Sends TVM_SETEXTENDEDSTYLE only when DoubleBuffered is true, with
            // TVS_EX_DOUBLEBUFFER as the mask. When it is false, nothing is sent.
            int exStyle = 0;
            if (DoubleBuffered)
            {
                exStyle |= Win32.TVS_EX_DOUBLEBUFFER;
            }
            if (exStyle != 0)
            {
                Win32.SendMessage(this.Handle, Win32.TVM_SETEXTENDEDSTYLE, Win32.TVS_EX_DOUBLEBUFFER, exStyle);
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            // Base runs first so Handle refers to the created native window.
            base.OnHandleCreated(e);
            UpdateExtendedStyles();
            if (!Win32.IsWinXP)
            {
                Win32.SendMessage(Handle, (int)Win32.TVM_SETBKCOLOR, 0, ColorTranslator.ToWin32(BackColor));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Passes the paint Graphics' device context to the default window procedure so the
            // native control draws into it.
            if (GetStyle(ControlStyles.UserPaint))
            {
                Message m = new Message();
                m.HWnd = Handle;
                m.Msg = 0x318;
                m.WParam = e.Graphics.GetHdc();
                m.LParam = (IntPtr)0x04;
                this.DefWndProc(ref m);
                // The HDC must be released before base.OnPaint, because the Graphics cannot be
                // used while its HDC is held.
                e.Graphics.ReleaseHdc(m.WParam);                
            }

            base.OnPaint(e);          
        }       
    }
}
