/*
 * Draws a button-like user control with a caption, where a left click selects one NodeButton among
 * its siblings under the same parent. Mouse events set PaintingType, whose setter invalidates the
 * control, and OnPaintBackground then fills a rounded path with the gradient for that state and
 * draws the caption. Selection goes through the IsSelect setter, which calls changeSelectButton:
 * BeforeSelected handlers may cancel through SelectEventArgs.IsCancel; otherwise the button
 * repaints and AfterSelected is raised. The cancelSelect field carries that answer from
 * OnBeforeSelected back to changeSelectButton and the IsSelect setter.
 */
namespace JalriMex.Presentation.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Threading;
    using System.Windows.Forms;

    [ToolboxItem(true), ToolboxBitmap(typeof(Button)), DefaultEvent("click")]
    public class NodeButton : UserControl
    {
        /// <summary>
        /// The visual state used by PaintGradientBack; the setter of PaintingType keeps it at
        /// Selected while isSelect is true.
        /// </summary>
        private PaintType paintType;
        /// <summary>
        /// Last IsCancel value returned by BeforeSelected handlers; it is only updated when at
        /// least one handler is attached, so it otherwise stays at its previous value.
        /// </summary>
        private bool cancelSelect;
        private SelectHandler beforeSelectedHandler;
        private EventHandler afterSelectedHandler;
        /// <summary>
        /// Caption pixel width from the latest paint, clamped to the control width; zero until the
        /// first paint.
        /// </summary>
        protected int captionWidth;
        private bool isSelect;
        private IContainer components;

        /// <summary>
        /// Static colors shared by every NodeButton; changing one affects all instances at their
        /// next paint.
        /// </summary>
        public static Color CampaignPaneNormalFontColor = Color.Black;
        public static Color CampaignPaneNormalBackColor = Color.White;
        public static Color BorderColor = Color.Silver;
        public static string BarButtonFontName = SystemFonts.DialogFont.Name;
        public static string SystemDefaultFontName = SystemFonts.DefaultFont.Name;
        /// <summary>
        /// The four stops of each gradient go to blend positions 0, 0.4, 0.4 and 1, so MiddleBegin
        /// and MiddleEnd meet in a hard edge at 40% of the height.
        /// </summary>
        public static Color ButtonSelectedBegin = Color.FromArgb(0xff, 0xd9, 170);
        public static Color ButtonSelectedMiddleBegin = Color.FromArgb(0xff, 0xbb, 110);
        public static Color ButtonSelectedMiddleEnd = Color.FromArgb(0xff, 0xab, 0x3f);
        public static Color ButtonSelectedEnd = Color.FromArgb(0xfe, 0xe1, 0x7a);
        public static Color ButtonMouseOverBegin = Color.FromArgb(0xff, 0xfe, 0xe4);
        public static Color ButtonMouseOverMiddleBegin = Color.FromArgb(0xff, 0xe8, 0xa7);
        public static Color ButtonMouseOverMiddleEnd = Color.FromArgb(0xff, 0xd7, 0x67);
        public static Color ButtonMouseOverEnd = Color.FromArgb(0xff, 230, 158);

        public event SelectHandler BeforeSelected
        {
            add
            {
                SelectHandler handler2;
                // Compare-exchange loop: combine the handler with a snapshot and retry if another
                // thread replaced the field in between, so concurrent subscriptions are not lost.
                SelectHandler beforeSelected = this.beforeSelectedHandler;
                do
                {
                    handler2 = beforeSelected;
                    SelectHandler handler3 = (SelectHandler) Delegate.Combine(handler2, value);
                    beforeSelected = Interlocked.CompareExchange<SelectHandler>(ref this.beforeSelectedHandler, handler3, handler2);
                }
                while (beforeSelected != handler2);
            }
            remove
            {
                SelectHandler handler2;
                SelectHandler beforeSelected = this.beforeSelectedHandler;
                do
                {
                    handler2 = beforeSelected;
                    SelectHandler handler3 = (SelectHandler) Delegate.Remove(handler2, value);
                    beforeSelected = Interlocked.CompareExchange<SelectHandler>(ref this.beforeSelectedHandler, handler3, handler2);
                }
                while (beforeSelected != handler2);
            }
        }

        /// <summary>
        /// Same lock-free add/remove pattern as BeforeSelected.
        /// </summary>
        public event EventHandler AfterSelected
        {
            add
            {
                EventHandler handler2;
                EventHandler afterSelected = this.afterSelectedHandler;
                do
                {
                    handler2 = afterSelected;
                    EventHandler handler3 = (EventHandler) Delegate.Combine(handler2, value);
                    afterSelected = Interlocked.CompareExchange<EventHandler>(ref this.afterSelectedHandler, handler3, handler2);
                }
                while (afterSelected != handler2);
            }
            remove
            {
                EventHandler handler2;
                EventHandler afterSelected = this.afterSelectedHandler;
                do
                {
                    handler2 = afterSelected;
                    EventHandler handler3 = (EventHandler) Delegate.Remove(handler2, value);
                    afterSelected = Interlocked.CompareExchange<EventHandler>(ref this.afterSelectedHandler, handler3, handler2);
                }
                while (afterSelected != handler2);
            }
        }
        private string caption = "";
        public NodeButton()
        {
            this.InitializeComponent();
        }

        public PaintType PaintingType
        {
            get
            {
                return this.paintType;
            }
            set
            {
                // A selected button ignores hover, leave and mouse-up states, so its highlight
                // survives the mouse moving off it.
                if (this.IsSelect)
                {
                    value = PaintType.Selected;
                }
                this.paintType = value;
                base.Invalidate();
            }
        }
        public string Caption
        {
            get
            {
                return this.caption;
            }
            // Does not invalidate; new text appears only at the next paint.
            set
            {
                this.caption = value;
            }
        }

        public int CaptionWidth
        {
            get
            {
                return this.captionWidth;
            }
        }

        public bool IsSelect
        {
            get
            {
                return this.isSelect;
            }
            set
            {
                // isSelect takes the new value before changeSelectButton runs, so its PaintingType
                // assignment sees it, and BeforeSelected handlers already read the new value.
                bool previous = this.isSelect;
                this.isSelect = value;
                this.changeSelectButton(this.isSelect);
                // On cancel changeSelectButton skipped the repaint and AfterSelected, and the old
                // selection value is restored here.
                if (this.cancelSelect)
                {
                    this.isSelect = previous;
                }
            }
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            this.PaintingType = PaintType.MouseOver;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            this.PaintingType = PaintType.Normal;
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Shows the Selected gradient as pressed feedback while the button is held.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!this.IsSelect)
            {
                this.PaintingType = PaintType.Selected;
            }
        }

        /// <summary>
        /// Back to Normal on release, unless the click has selected this button, in which case the
        /// setter keeps Selected.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            this.PaintingType = PaintType.Normal;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            // The gradient and caption are drawn during background painting, after the base
            // background.
            this.PaintGradientBack(e.Graphics, this.paintType);
        }

        private void changeSelectButton(bool change)
        {
            // Handlers see a fresh SelectEventArgs and their IsCancel answer lands in cancelSelect
            // before it is read below.
            this.OnBeforeSelected(this,new SelectEventArgs());
            if (!cancelSelect)
            {
                if (change)
                {
                    this.PaintingType = PaintType.Selected;
                }
                else
                {
                    this.PaintingType = PaintType.Normal;
                }
                // AfterSelected is raised with null event arguments.
                this.OnAfterSelected(this,null);
            }
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // Requires a parent; the loop also visits this button, so it is deselected (raising
            // its events) and then selected again. A sibling whose BeforeSelected cancels stays
            // selected, so more than one button can be selected.
            if (e.Button == MouseButtons.Left)
            {
                foreach (Control cl in base.Parent.Controls)
                {
                    NodeButton el = cl as NodeButton;
                    if (el != null)
                    {
                        el.IsSelect = false;
                    }
                }
                // isSelect is still false here, so the setter accepts Selected; IsSelect then runs
                // the before/after events.
                this.PaintingType = PaintType.Selected;
                this.IsSelect = true;
            }
            this.Validate();
        }

        public virtual void OnAfterSelected(object sender, EventArgs e)
        {
            if (this.afterSelectedHandler != null)
            {
                this.afterSelectedHandler(sender, e);
            }
        }

        public virtual void OnBeforeSelected(NodeButton sender, SelectEventArgs e)
        {
            if (beforeSelectedHandler != null)
            {
                this.beforeSelectedHandler(sender, e);
                this.cancelSelect = e.IsCancel;
            }
        }

        /// <summary>
        /// Builds a rounded outline for non-Normal states, fills it with the state's gradient, then
        /// draws the caption left-aligned and vertically centered.
        /// </summary>
        private void PaintGradientBack(Graphics tGraphics, PaintType tPaintType)
        {
            if (this.ClientRectangle.IsEmpty)
            {
                return;
            }
            if ((this.ClientRectangle.Width == 0) || (this.ClientRectangle.Height == 0))
            {
                return;
            }
            // One pixel larger on every side than the control, so the gradient spans the edges of
            // the path.
            Rectangle rect = new Rectangle(-1, -1, base.Width + 1, base.Height + 1);
            tGraphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
            tGraphics.CompositingQuality = CompositingQuality.HighQuality;
            tGraphics.SmoothingMode = SmoothingMode.HighQuality;
            tGraphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            ColorBlend blend = new ColorBlend();
            // With angle 90 below the gradient runs from top to bottom.
            blend.Positions = new float[] { 0f, 0.4f, 0.4f, 1f };
            Rectangle rectangle2 = new Rectangle(0, 0, base.Width - 1, base.Height - 1);
            GraphicsPath path = new GraphicsPath();
            // In the Normal state the path stays empty and PaintNormalGround fills a plain
            // rectangle instead.
            if (this.paintType != PaintType.Normal)
            {
                // Corner size is a tenth of the width, e.g. width 120 gives 12-pixel arcs.
                int diameter = rectangle2.Width / 10;
                path.AddLine((rectangle2.Left + diameter) - 1, rectangle2.Top - 1, rectangle2.Right - diameter, rectangle2.Top - 1);
                path.AddArc(rectangle2.Right - diameter, rectangle2.Top - 1, diameter, diameter, 270f, 90f);
                path.AddLine(rectangle2.Right, rectangle2.Top + diameter, rectangle2.Right, rectangle2.Bottom - diameter);
                path.AddArc(rectangle2.Right - diameter, rectangle2.Bottom - diameter, diameter, diameter, 0f, 90f);
                path.AddLine(rectangle2.Right - diameter, rectangle2.Bottom, rectangle2.Left + diameter, rectangle2.Bottom);
                path.AddArc(rectangle2.Left - 1, rectangle2.Bottom - diameter, diameter, diameter, 90f, 90f);
                path.AddLine(rectangle2.Left - 1, rectangle2.Top + diameter, rectangle2.Left - 1, rectangle2.Bottom - diameter);
                path.AddArc(rectangle2.Left - 1, rectangle2.Top - 1, diameter, diameter, 180f, 90f);
                Pen pen = new Pen(BorderColor);
                tGraphics.DrawPath(pen, path);
            }
            switch (tPaintType)
            {
                case PaintType.Normal:
                    this.PaintNormalGround(tGraphics);
                    break;

                case PaintType.MouseOver:
                    blend.Colors = new Color[] { ButtonMouseOverBegin, ButtonMouseOverMiddleBegin, ButtonMouseOverMiddleEnd, ButtonMouseOverEnd };
                    using (LinearGradientBrush brush = new LinearGradientBrush(rect, ButtonMouseOverBegin, ButtonMouseOverEnd, 90f))
                    {
                        brush.InterpolationColors = blend;
                        tGraphics.FillPath(brush, path);
                    }
                    break;

                case PaintType.Selected:
                    blend.Colors = new Color[] { ButtonSelectedBegin, ButtonSelectedMiddleBegin, ButtonSelectedMiddleEnd, ButtonSelectedEnd };
                    using (LinearGradientBrush brush2 = new LinearGradientBrush(rect, ButtonSelectedBegin, ButtonSelectedEnd, 90f))
                    {
                        brush2.InterpolationColors = blend;
                        tGraphics.FillPath(brush2, path);
                    }
                    break;
            }
            // Caption width is the measured width plus one, truncated and then capped at the
            // control width: 63.4 becomes 64, and with a control width of 50 it becomes 50.
            Font font = new Font(SystemFonts.DefaultFont.Name, 8f, FontStyle.Regular);
            int width = 0;
            if (this.caption != null)
            {
               
                width =  (int)tGraphics.MeasureString(this.Caption, font).Width+1;
            }
            int centerX = this.Width; 
            width = width > centerX ? centerX : width;
            captionWidth = width;
            // Vertical centering: for height 24 and font height 13 the text box starts at y 5.5.
            RectangleF layoutRectangle = new RectangleF(0f, ((float)(this.Height - font.GetHeight())) / 2f, (float)width, (float)font.GetHeight());
            // The caption color is a fixed MidnightBlue and does not follow ForeColor.
            Brush brush3 = new SolidBrush(Color.MidnightBlue);
            // A null caption draws nothing and leaves captionWidth at zero.
            if (this.caption != null)
            tGraphics.DrawString(this.Caption, font, brush3, layoutRectangle);
        }

        private void PaintNormalGround(Graphics g)
        {
            Brush brush = new SolidBrush(CampaignPaneNormalBackColor);
            // Starts at x -1 with the control's width and one pixel less height, so the rightmost
            // column and the bottom row keep the base background.
            Rectangle rect = new Rectangle(-1, 0, base.Width, base.Height - 1);
            g.FillRectangle(brush, rect);
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Applies designer resources before the fixed settings below, so ForeColor and Name
        /// override any resource values.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(NodeButton));
            base.SuspendLayout();
            manager.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            this.ForeColor = SystemColors.Highlight;
            base.Name = "NodeButton";
            base.ResumeLayout(false);
        }
    }
}
