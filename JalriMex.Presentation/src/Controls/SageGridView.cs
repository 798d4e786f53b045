/*
 * A DataGridView subclass that takes its colors from a named theme style, paints row backgrounds,
 * selection and group rows itself, and gives every added column a themed header cell. Theme colors
 * flow from StyleName through GridViewStyle into SetColors, and the painting overrides read the
 * same style on each paint. Optional grouping is delegated to a SageGridViewGrouper: the grid asks
 * it which rows are group rows and what they display, and those rows get their own height,
 * painting and double-click handling and cannot be edited. The mouse tracking fields are shared
 * with the header cell class, which reads the hovered cell to pick its hover color, and a
 * mouse-down on a header blocks setting the current cell and selecting rows until the mouse is
 * released.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace JalriMex.Presentation.Controls
{
    /// <summary>
    /// The theme-controlled properties below are re-declared get-only and hidden from the designer,
    /// so styling goes through StyleName and GridViewStyle rather than the usual DataGridView style
    /// properties.
    /// </summary>
    [ToolboxBitmap(typeof(DataGridView)), System.ComponentModel.ToolboxItem(true)]
    public class SageGridView : DataGridView
    {
        /// <summary>
        /// Shared fallbacks used whenever the active style leaves a color empty: a white
        /// background, black text and a light blue selection fill.
        /// </summary>
        static SageGridView()
		{
	    	defaultBackgroundColor = Color.White;
	    	defaultTextColor = Color.Black;
	    	defaultSelectionColor = new StyleColor();
	    	defaultSelectionColor.BackgroundColor = Color.LightBlue;
		}

        /// <summary>
        /// Order matters here: allowSelect must be set before StyleName, because assigning
        /// StyleName loads a style and runs SetColors, which reads allowSelect through
        /// SetSelectionTextColor.
        /// </summary>
        public SageGridView()
        {
            allowSelect = true;
	    	canSelectRow = true;
	    	
	    	// Writes go through base members because the re-declared BackgroundColor and
	    	// CellBorderStyle in this class are get-only.
	    	base.BackgroundColor       =   defaultBackgroundColor;
			DefaultCellStyle.ForeColor = defaultTextColor;
			// Transparent cell and selection back colors leave the fill to OnRowPrePaint, which
			// paints both the row color and the selection rectangle itself.
			DefaultCellStyle.BackColor = Color.Transparent;
			DefaultCellStyle.SelectionForeColor = defaultTextColor;
            DefaultCellStyle.SelectionBackColor = Color.Transparent;
			base.CellBorderStyle = DataGridViewCellBorderStyle.None;
			SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			RowHeadersVisible = false;
			base.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            // New rows copy their height from the template, and RowHeight reads and writes this
            // same value.
            RowTemplate.Height = 20;
			EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			AllowUserToOrderColumns = true;
			AllowUserToResizeColumns = true;
			AllowUserToResizeRows =false;
	    	ReadOnly = false;
	    	
	    	// All painting in WM_PAINT plus double buffering keeps the custom row and cell drawing
	    	// from flickering.
	    	SetStyle(
				ControlStyles.AllPaintingInWmPaint | 
				ControlStyles.DoubleBuffer | 
				ControlStyles.OptimizedDoubleBuffer, true);
	    	
	    	// -2 marks "no cell". -1 cannot serve because DataGridView uses row index -1 for the
	    	// column header row, which the code below tests for.
	    	mouseEnteredCell = new Point(-2,-2);
	    	mouseCapturedCell = new Point(-2,-2);
	    	// styleName starts null, so this null becomes "GridView", differs from the current
	    	// value and loads the theme style. This gives gridViewStyle its first value.
	    	StyleName = null;

            GroupRowTextColor = Color.Black;
            GroupRowBackColor = Color.PowderBlue;
            GroupRowLineColor = Color.SteelBlue;
        }

        /// <summary>
        /// Releases the grouper only on an explicit dispose. Groupable creates the grouper lazily,
        /// so it may still be null here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && grouper != null)
            {
                grouper.Dispose();
                grouper = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Backing value for GroupRowHeight, applied to group rows in OnRowHeightInfoNeeded.
        /// Ordinary rows use RowHeight instead.
        /// </summary>
        int groupRowHeight = 20;

        /// <summary>
        /// Gets the heigth of each row.
        /// </summary>
        [DefaultValue(20)]
        public int RowHeight
        {
            get
            {
                return RowTemplate.Height;
            }

            set
            {
                RowTemplate.Height = value;
            }
        }

        /// <summary>
        /// Gets the heigth of each group row.
        /// </summary>
        [DefaultValue(20)]
        public int GroupRowHeight
        {
            get
            {
                return groupRowHeight;
            }
            set
            {
                groupRowHeight = value;
            }
        }

        /// <summary>
        /// Re-declared get-only and hidden from the Properties window and from designer
        /// serialization, so the template and the styles below are changed only in code and never
        /// persisted from the designer.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new DataGridViewRow RowTemplate
        {
            get
            {
                return base.RowTemplate;
            }
        }

        /// <summary>
        /// No setter is offered here. The value is written by SetColors, from the active style or
        /// the white default.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Color BackgroundColor
        {
            get
            {
                return base.BackgroundColor;
            }
        }

        /// <summary>
        /// The constructor, SetColors and SetSelectionTextColor write the fore and selection colors
        /// of this style.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        new public DataGridViewCellStyle DefaultCellStyle
        {
            get
            {
                return base.DefaultCellStyle;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        new public DataGridViewCellStyle RowsDefaultCellStyle
        {
            get
            {
                return base.RowsDefaultCellStyle;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        new public DataGridViewCellStyle AlternatingRowsDefaultCellStyle
        {
            get
            {
                return base.AlternatingRowsDefaultCellStyle;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        new public DataGridViewCellStyle ColumnHeadersDefaultCellStyle
        {
            get
            {
                return base.ColumnHeadersDefaultCellStyle;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        new public DataGridViewCellStyle RowHeadersDefaultCellStyle
        {
            get
            {
                return base.RowHeadersDefaultCellStyle;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        new public DataGridViewCellBorderStyle CellBorderStyle
        {
            get
            {
                return base.CellBorderStyle;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        new public DataGridViewColumnHeadersHeightSizeMode ColumnHeadersHeightSizeMode
        {
            get
            {
                return base.ColumnHeadersHeightSizeMode;
            }
        }

        /// <summary>
        /// Hides Control.Enabled so that a change reapplies the enabled or disabled colors. Because
        /// this is a new member rather than an override, setting Enabled through a base-class
        /// reference changes the state without calling SetColors.
        /// </summary>
        new public bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                if (base.Enabled != value)
                {
                    base.Enabled = value;
                    SetColors();
                }
            }
        }
        string styleName;
	
	/// <summary>
	/// Gets or sets the style name of a gridview.
	/// </summary>
	[DefaultValue("GridView")]
	public string StyleName
	{
	    get
	    {
		return styleName;
	    }
	    set
	    {
		// A null or empty name becomes "GridView". The style is looked up only when the normalized
		// name differs case-sensitively from the current one, so assigning the same name again
		// does nothing.
		string nextStyleName = string.IsNullOrEmpty(value) ? "GridView" : value;
		if (string.Compare(styleName, nextStyleName) != 0)
		{
		    styleName = nextStyleName;
		    // Resolves the style from the runtime theme via the service container and routes it
		    // through the GridViewStyle setter, which recolors and repaints.
		    GridViewStyle = PresentationServiceContainer.GetService<ThemeService>().RuntimeTheme.GetStyle<Styles.GridViewStyle>(styleName);
		}
	    }
	}

        Styles.GridViewStyle gridViewStyle;

        /// <summary>
        /// Gets or sets the <see cref="GridViewStyle"/> to use.
        /// </summary>
        [Browsable(false)]
        public Styles.GridViewStyle GridViewStyle
        {
            get
            {
                return gridViewStyle;
            }
            set
            {
                // SetColors reads members of the new style immediately, and Invalidate then
                // repaints the rows and headers, which read it again while painting.
                gridViewStyle = value;

                SetColors();
                Invalidate();
            }
        }

        /// <summary>
        /// Fallbacks for empty style colors. SetColors compares against them so that it rewrites a
        /// value only when it differs.
        /// </summary>
        static Color defaultBackgroundColor;
	    static Color defaultTextColor;
	
	    static StyleColor defaultSelectionColor;

        /// <summary>
        /// When false, the selection rectangle and the focus rectangle are not drawn, and the
        /// selected text color falls back to the default. Rows can still become selected in the
        /// grid.
        /// </summary>
        bool allowSelect;

        /// <summary>
        /// Gets or sets a value that indicates whether the row can be selected.
        /// </summary>
        [DefaultValue(true)]
        public bool AllowSelect
        {
            get
            {
                return allowSelect;
            }
            set
            {
                if (allowSelect != value)
                {
                    allowSelect = value;
                    SetSelectionTextColor();
                }
            }
        }

	/// <summary>
	/// Gets or sets a value that indicates that rows has cells border.
	///  </summary>
        [DefaultValue(false)]
	public bool HasCellBorder
	{
	    // Read by OnRowPrePaint and OnCellPainting. When set, they draw one-pixel cell borders and
	    // shift the first row's selection and focus rectangles down a pixel.
	    get;
	    set;
	}

        Point mouseEnteredCell;

        /// <summary>
        /// Read by SageGridViewColumnHeaderCell.Paint to pick its hover color. X holds the column
        /// index and Y the row index, both -2 when the mouse is outside every cell.
        /// </summary>
        internal Point MouseEnteredCell
        {
            get
            {
                return mouseEnteredCell;
            }
        }

        /// <summary>
        /// Column and row of the last mouse-down, reset to -2 on mouse up. A row of -1 means the
        /// press was on a column header, which makes SetCurrentCellAddressCore and
        /// SetSelectedRowCore clear the current cell and refuse selection.
        /// </summary>
        Point mouseCapturedCell;

        /// <summary>
        /// Created on the first change of Groupable and kept afterwards, even when grouping is
        /// turned off again.
        /// </summary>
        SageGridViewGrouper grouper;
	
	    bool groupable;

        /// <summary>
        /// Gets or sets the value that indicates whether to support grouping.
        /// </summary>
        [DefaultValue(false)]
        public bool Groupable
        {
            get
            {
                return groupable;
            }
            // Turning grouping off leaves the grouper alive, but the overrides in this class check
            // groupable before they use it.
            set
            {
                if (groupable != value)
                {
                    groupable = value;
                    if (grouper == null)
                    {
                        grouper = new SageGridViewGrouper(this);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets  the text color of a group row.
        /// </summary>
        [DefaultValue(typeof(Color), "Black")]
        public Color GroupRowTextColor
        {
            // These group row colors are used only in OnRowPrePaint, for the group row's fill, its
            // bottom line and its text.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the background color of a group row.
        /// </summary>
        [DefaultValue(typeof(Color), "PowderBlue")]
        public Color GroupRowBackColor
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the line color of a group row
        /// </summary>
        [DefaultValue(typeof(Color), "SteelBlue")]
        public Color GroupRowLineColor
        {
            get;
            set;
        }

        Font font;

        /// <summary>
        /// Gets or sets the font of the group row text.
        /// </summary>
        [AmbientValue(null)]
        [Localizable(true)]
        public Font GroupRowFont
        {
            // On the first read with no font assigned, the control's Font at that moment is stored
            // and kept, so later Font changes do not reach group rows. Assigning null makes the
            // next read take the current Font again.
            get
            {
                if (font == null)
                {
                    font = Font;
                }
                return font;
            }
            set
            {
                font = value;
            }
        }

        /// <summary>
        /// Index of the leftmost visible column seen while columns were added. OnCellPainting
        /// indents that column by 10 pixels when grouping is on.
        /// </summary>
        int firstVisibleColumnIndex;


        /// <summary>
        /// Groups by the specified <see cref="BindingSource"/>.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="name"></param>
        public void GroupBy(BindingSource source, string name)
        {
            // Groupable is set first so the grouper exists before its DataSource and grouping key
            // are assigned.
            Groupable = true;
            grouper.DataSource = source;
            grouper.GroupBy(name);
        }

        /// <summary>
        /// Determines whether the specified row is a group row.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool IsGroupRow(int index)
        {
            // Calls the grouper directly, so Groupable must have been set true at least once;
            // until then grouper is null.
            return grouper.IsGroupRow(index);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The frame is drawn after the base paint, so it lies on top, and only when the style
            // defines a band color.
            if (!gridViewStyle.BandColor.IsEmpty)
            {
                // Starts one pixel outside the control and is two pixels larger on each axis. For
                // example, a 200 by 100 grid gives (-1, -1, 202, 102).
                Rectangle clientBounds = new Rectangle(-1, -1, Width + 2, Height + 2);
                GraphicsUtils.RenderRectangleBorder(e.Graphics, clientBounds, gridViewStyle.BandColor);
            }
        }

        /// <summary>
        /// Paints the row background before the cells. Group rows are drawn completely here and
        /// marked handled. Other rows get their color and, when selected, the selection rectangle,
        /// and their cells then paint everything except their own background.
        /// </summary>
        protected override void OnRowPrePaint(DataGridViewRowPrePaintEventArgs e)
        {
            base.OnRowPrePaint(e);

            Rectangle rowBounds = e.RowBounds;
            // For example, visible columns of 80 and 120 pixels with a horizontal scroll of 30
            // give a fill from x = -29 to 171 in drawBounds below.
            int rowIndex = e.RowIndex;

            // The fill starts one pixel in and is shifted by the horizontal scroll. Its width is
            // the total width of the visible columns, so it scrolls with the content and stops at
            // the last column rather than the client edge. The widths are summed here because
            // Mono's Columns.GetColumnsWidth always returns 0.
            Rectangle drawBounds = new Rectangle(1 - HorizontalScrollingOffset, rowBounds.Top, Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Sum(c => c.Width), rowBounds.Height);
	
            // Draw row backcolor
            if (groupable && grouper.IsGroupRow(rowIndex))
            {
                //Draw group row
                GroupDisplayEventArgs args = grouper.GetDisplayValues(rowIndex);

                // When the grouper's display args come back cancelled, nothing is drawn. The row
                // is still marked handled, so the base does not paint it either.
                if (!args.Cancel)
                {
                    GraphicsUtils.FillBackground(e.Graphics, drawBounds, GroupRowBackColor);
                    // The separator runs along the last pixel row of the group row, inside the
                    // fill.
                    e.Graphics.DrawLine(GraphicsUtils.GetCachedPen(GroupRowLineColor), drawBounds.Left, drawBounds.Bottom - 1, 
                                            drawBounds.Right - 1, drawBounds.Bottom - 1);

                    // The label is "Header: value" when a header is given and just the value
                    // otherwise. For example, header "Region" and value "North" give "Region:
                    // North".
                    StringBuilder text = new StringBuilder();
                    if (!string.IsNullOrEmpty(args.Header))
                    {
                        text.Append(args.Header);
                        text.Append(": ");
                    }
                    text.Append(args.DisplayValue);
                    GraphicsUtils.DrawString(e.Graphics, text.ToString(), GroupRowFont, GroupRowTextColor, drawBounds, TextFormatFlags.VerticalCenter);
                }
                e.Handled = true;
            }
            else
            {
                // With grouping on, alternation parity counts from the row's group row rather than
                // from the top. If GetGroupRowIndex returns 3 for row 5, the count is 5 - 3 + 1 =
                // 3. Without grouping the row index itself is used, so rows 1, 3 and 5 alternate.
                int currentRowIndex = (groupable ? rowIndex - grouper.GetGroupRowIndex(rowIndex) + 1 : rowIndex);
	            Styles.GridViewStyle style = GridViewStyle;
	            // The alternating color is used only when it is set and the count is odd. While
	            // the control is disabled, the disabled variants replace both colors, and an empty
	            // result falls back to white below.
	            Color rowColor = style.AlternationRowColor.IsEmpty || currentRowIndex % 2 != 1 ?
		                (Enabled ? style.RowColor : style.DisabledRowColor) :
                        (Enabled ? style.AlternationRowColor : style.DisabledAlternationRowColor);
                if(rowColor.IsEmpty)
                {
                    rowColor = Color.White;
                }
                GraphicsUtils.FillBackground(e.Graphics, drawBounds, rowColor);
                // This fill is the cells' background: Mono would paint over it in white.
                e.PaintParts &= ~DataGridViewPaintParts.Background;

                // Selection is drawn only for an enabled grid with AllowSelect set, by testing the
                // Selected bit of the row state.
                if (Enabled && AllowSelect && (e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
                {
                    SelectionStyle selectionStyle = GridViewStyle.SelectionStyle;
                    // An empty selection style takes the default light blue before it is rendered.
                    if (selectionStyle.IsEmpty)
                    {
                        selectionStyle.StyleColor = defaultSelectionColor;
                    }

                    // The same one-pixel top adjustment is applied to the focus rectangle in
                    // OnCellPainting, so both stay aligned on the first row.
                    if (rowIndex == 0 && HasCellBorder)
                    {
                        drawBounds.Y += 1;
                        drawBounds.Height -= 1;
                    }

                    GraphicsUtils.RenderSelectionRectangle(e.Graphics, drawBounds, selectionStyle);
                }
            }
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            // The extra left padding indents the text of the first visible column by 10 pixels
            // while grouping is on.
            base.OnCellPainting(e);

            if (groupable && e.ColumnIndex == firstVisibleColumnIndex)
            {
                e.CellStyle.Padding = e.CellStyle.Padding + new Padding(10, 0, 0, 0);
            }

            BandColor bandColor = gridViewStyle.BandColor;

            // The cell borders and the focus rectangle are both drawn only when OuterBorderColor
            // is set. Without it, cells are left entirely to the base painting.
            if (!bandColor.OuterBorderColor.IsEmpty)
            {
                Rectangle cellBounds = e.CellBounds;
                if (HasCellBorder)
                {
                    // Each border moves one pixel left and, except on the first row, one pixel up,
                    // so neighbouring cells draw over the same lines. Row 0 keeps its top and
                    // loses a pixel of height instead.
                    Rectangle outerBounds  = cellBounds;
                    outerBounds.X -= 1;
                    if (e.RowIndex == 0)
                    {
                        outerBounds.Height -= 1;
                    }
                    else
                    {
                        outerBounds.Y -= 1;
                    }
                    GraphicsUtils.DrawRectangle(e.Graphics, outerBounds, gridViewStyle.BandColor.OuterBorderColor);
                }

                // The dotted focus frame is drawn only on the current cell, and only while the
                // grid has focus, is not read-only and allows selection.
                if (this.Focused && !ReadOnly && allowSelect &&
                    CurrentCell != null && CurrentCell.ColumnIndex == e.ColumnIndex && CurrentCell.RowIndex == e.RowIndex)
                {
                    if (e.RowIndex == 0 && HasCellBorder)
                    {
                        cellBounds.Y += 1;
                        cellBounds.Height -= 1;
                    }
                    // Trimmed by 2 pixels in width and 1 in height so the dotted frame sits inside
                    // the cell.
                    cellBounds.Width -= 2;
                    cellBounds.Height -= 1;
                    // An editable cell in a selected row repaints its own background and then a
                    // half-transparent white wash (alpha 128) over it.
                    if (!CurrentCell.ReadOnly && CurrentCell.OwningRow.Selected)
                    {
                        e.PaintBackground(cellBounds, false);
                        GraphicsUtils.FillBackground(e.Graphics, cellBounds, Color.FromArgb(128, Color.White));
                    }

                    GraphicsUtils.DrawRectangle(e.Graphics, cellBounds, gridViewStyle.BandColor.OuterBorderColor, DashStyle.Dot);
                    e.PaintContent(cellBounds);

                    // Handled stops the base from painting this cell again, so the background,
                    // frame and content drawn here are final.
                    e.Handled = true;
                }
            }
        }

        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            // A column whose header cell is not already a SageGridViewColumnHeaderCell gets a new
            // one carrying over the value, tooltip, error text and style, so every header is
            // painted by the themed cell class.
            SageGridViewColumnHeaderCell sageHeaderCell = e.Column.HeaderCell as SageGridViewColumnHeaderCell;

            if (sageHeaderCell == null)
            {
                DataGridViewHeaderCell headerCell = e.Column.HeaderCell;

                sageHeaderCell = new SageGridViewColumnHeaderCell();
                sageHeaderCell.Value = headerCell.Value;
                sageHeaderCell.ToolTipText = headerCell.ToolTipText;
                sageHeaderCell.ErrorText = headerCell.ErrorText;
                sageHeaderCell.Style = headerCell.Style;

                // Replace the header cell.
                e.Column.HeaderCell = sageHeaderCell;
            }
	
	    // Adding the column at index 0 resets the tracker to 100, and each visible column added
	    // afterwards with a lower index replaces it. For example, a hidden column 0 leaves 100,
	    // and a visible column 1 added next makes it 1.
	    if (sageHeaderCell.ColumnIndex == 0)
            {
                firstVisibleColumnIndex = 100;
            }
            if (e.Column.Visible && sageHeaderCell.ColumnIndex < firstVisibleColumnIndex)
            {
                firstVisibleColumnIndex = sageHeaderCell.ColumnIndex;
            }
	    
	    // Columns with header text get a minimum width of at least 30 pixels. Columns without
	    // header text keep their minimum.
	    if (e.Column.MinimumWidth < 30 && !string.IsNullOrEmpty(e.Column.HeaderText))
	    {
		e.Column.MinimumWidth = 30;
	    }
	    base.OnColumnAdded(e);
	}

        protected override void OnRowHeightInfoNeeded(DataGridViewRowHeightInfoNeededEventArgs e)
        {
            base.OnRowHeightInfoNeeded(e);

            // Group rows take GroupRowHeight. Other rows keep whatever height the base handler
            // set.
            if (groupable && grouper.IsGroupRow(e.RowIndex))
            {
                e.Height = groupRowHeight;
            }
        }

        protected override void OnSorted(EventArgs e)
        {
            base.OnSorted(e);
            if (groupable)
            {
                // Sorting reorders the rows, so the grouper is told to reset its grouping
                // afterwards.
                grouper.ResetGrouping();
            }
        }

        protected override void OnCellMouseEnter(DataGridViewCellEventArgs e)
        {
            mouseEnteredCell.X = e.ColumnIndex;
            mouseEnteredCell.Y = e.RowIndex;
            // Only header cells are repainted on enter and leave, because only the header cell
            // class uses MouseEnteredCell, for its hover color.
            if (e.RowIndex == -1)
            {
                InvalidateCell(e.ColumnIndex, e.RowIndex);
            }
            base.OnCellMouseEnter(e);
        }

        protected override void OnCellMouseLeave(DataGridViewCellEventArgs e)
        {
            mouseEnteredCell.X = -2;
            mouseEnteredCell.Y = -2;
            if (e.RowIndex == -1)
            {
                InvalidateCell(e.ColumnIndex, e.RowIndex);
            }
            base.OnCellMouseLeave(e);
        }

        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            // Recorded before the base handling runs, so the selection overrides called during it
            // already see a header press (row -1) and block the current cell and row selection.
            mouseCapturedCell.X = e.ColumnIndex;
            mouseCapturedCell.Y = e.RowIndex;
            base.OnCellMouseDown(e);
        }

        protected override void OnCellMouseUp(DataGridViewCellMouseEventArgs e)
        {
            // Cleared before the base mouse-up handling, which lifts the block set by a header
            // press.
            mouseCapturedCell.X = -2;
            mouseCapturedCell.Y = -2;
            base.OnCellMouseUp(e);
        }

        protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
        {
            base.OnCellDoubleClick(e);

            // Double-clicking a group row moves the current cell to the same column in the row
            // below, deselects the group row and lets the grouper select the group. Layout is
            // suspended across the change.
            if (groupable && grouper.IsGroupRow(e.RowIndex))
            {
                SuspendLayout();
                CurrentCell = this[e.ColumnIndex, e.RowIndex + 1];
                Rows[e.RowIndex].Selected = false;
                grouper.SelectGroup(e.RowIndex);
                ResumeLayout();
            }
        }

        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            // Handlers run first through the base call. A cancel they set is kept, and editing is
            // also refused on any row whose state lacks the Selected bit.
            base.OnCellBeginEdit(e);
            // Doesn't do editing on a group row.
            e.Cancel = e.Cancel || (groupable && grouper.IsGroupRow(e.RowIndex)) ||
                !((Rows.GetRowState(e.RowIndex) & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected);
        }

        /// <summary>
        /// While false, SetCurrentCellAddressCore and SetSelectedRowCore clear the current cell and
        /// refuse selection. SetRowCount holds it false while rows are created.
        /// </summary>
        bool canSelectRow;

        /// <summary>
        /// Controls setting the current cell.
        /// </summary>
        /// <param name="columnIndex"></param>
        /// <param name="rowIndex"></param>
        /// <param name="setAnchorCellAddress"></param>
        /// <param name="validateCurrentCell"></param>
        /// <param name="throughMouseClick"></param>
        /// <returns></returns>
	    protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
	    {
            // Calls from another thread are marshalled to the UI thread with Invoke. The result of
            // that call is not passed back, so the calling thread gets false.
            if (InvokeRequired)
            {
                MethodInvoker invoker = null;
                if (invoker == null)
                {
                    invoker = delegate() {
                        SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
                    };
                }
                Invoke(invoker);
            }
            else
            {
                // With selection blocked or a header press in progress, the address becomes (-1,
                // -1), which clears the current cell instead of moving it.
                if (!canSelectRow || mouseCapturedCell.Y == -1)
                {
                    columnIndex = -1;
                    rowIndex = -1;
                }
                // Any exception from the base call is discarded and reported as false.
                try
                {
                    return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
                }
                catch (Exception)
                {
                }
            }
            
            return false;
	    }

        protected override void SetSelectedRowCore(int rowIndex, bool selected)
        {
            // Under the same conditions, rows can be deselected but never selected.
            if (!canSelectRow || mouseCapturedCell.Y == -1)
            {
                selected = false;
            }

            base.SetSelectedRowCore(rowIndex, selected);
        }

        /// <summary>
        /// Sets with a specified data binding.
        /// </summary>
        /// <param name="rowCount"></param>
	    public void SetRowCount(int rowCount)
	    {
	    	// Any current-cell or selection change raised while RowCount creates rows is turned
	    	// into clearing. If setting RowCount throws, canSelectRow stays false and blocks later
	    	// selection.
	    	canSelectRow = false;
	    	RowCount = rowCount;
	    	canSelectRow = true;
	    }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            DataGridViewCell current = this.CurrentCell;

            // Enter is detected from the message's WParam rather than from keyData, so it matches
            // with or without modifier keys. All other keys go to the base handling.
            if ((msg.WParam.ToInt32() == (int)Keys.Enter))
            {
                // Enter Key 
                if (current == null)
                {
                    // With no current cell, Enter is swallowed.
                    return true;
                }

                // In edit mode, Enter runs validation and commits the edit unless validation is
                // cancelled. The current cell does not move either way.
                if (this.IsCurrentCellInEditMode)
                {
                    CancelEventArgs e = new CancelEventArgs();
                    this.OnValidating(e);
                    if (!e.Cancel)
                    {
                        this.EndEdit(DataGridViewDataErrorContexts.Parsing | DataGridViewDataErrorContexts.Commit);
                    }
                    return true;
                }
                else
                {
                    // Outside edit mode, Enter moves right to the next visible, non-read-only
                    // column, wrapping to the first such column of the next row. For example, from
                    // the last editable column of row 2 it goes to row 3, and on the last row it
                    // stays put.
                    int row = current.RowIndex;
                    int column = current.ColumnIndex;
                    int rowCount = this.Rows.GetRowCount(DataGridViewElementStates.Visible);
                    DataGridViewColumn nextColumn = this.Columns.GetNextColumn(this.Columns[column],
                        DataGridViewElementStates.Visible, DataGridViewElementStates.ReadOnly);

                    if (nextColumn == null)
                    {
                        // The row index is compared with the count of visible rows, so the last
                        // row is the one at index count - 1.
                        if (row >= rowCount - 1)
                        {
                            return true;
                        }
                        else
                        {
                            row++;
                            nextColumn = this.Columns.GetFirstColumn(
                                DataGridViewElementStates.Visible, DataGridViewElementStates.ReadOnly);
                        }
                    }

                    if (nextColumn != null)
                    {
                        // A failure to set the current cell is ignored, and Enter is consumed in
                        // every case in this branch.
                        try
                        {
                            this.CurrentCell = this.Rows[row].Cells[nextColumn.Index];
                        }
                        catch
                        {
                        }
                    }
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void SetColors()
        {
            // Applies the style colors for the current enabled state. Each non-empty style color
            // is written, and otherwise the default is written back only if the current value
            // differs. The selected text color is handled last by SetSelectionTextColor.
            if (Enabled)
            {
                Color backgroundColor = gridViewStyle.BackgroundColor;
                if (!backgroundColor.IsEmpty)
                {
                    base.BackgroundColor = gridViewStyle.BackgroundColor;
                }
                else if (BackgroundColor != defaultBackgroundColor)
                {
                    base.BackgroundColor = defaultBackgroundColor;
                }

                Color textColor = gridViewStyle.TextColor;
                if (!textColor.IsEmpty)
                {
                    DefaultCellStyle.ForeColor = gridViewStyle.TextColor;
                }
                else if (DefaultCellStyle.ForeColor != defaultTextColor)
                {
                    DefaultCellStyle.ForeColor = defaultTextColor;
                }
            }
            else
            {
                Color disableColor = gridViewStyle.DisabledBackgroundColor;
                if (!disableColor.IsEmpty)
                {
                    base.BackgroundColor = gridViewStyle.DisabledBackgroundColor;
                }
                else if (BackgroundColor != defaultBackgroundColor)
                {
                    base.BackgroundColor = defaultBackgroundColor;
                }

                if (!gridViewStyle.DisabledTextColor.IsEmpty)
                {
                    DefaultCellStyle.ForeColor = gridViewStyle.DisabledTextColor;
                }
                else if (DefaultCellStyle.ForeColor != defaultTextColor)
                {
                    DefaultCellStyle.ForeColor = defaultTextColor;
                }
            }

            SetSelectionTextColor();
        }

        private void SetSelectionTextColor()
        {
            // While enabled, selected text uses the style's selection text color when selection is
            // allowed and that color is set, and the default text color otherwise. While disabled,
            // it uses the disabled text color when set, and the default otherwise.
            if (Enabled)
            {
                if (allowSelect)
                {
                    SelectionStyle selectionStyle = gridViewStyle.SelectionStyle;
                    StyleColor styleColor = selectionStyle.StyleColor;
                    Color textColor = styleColor.TextColor;

                    if (!textColor.IsEmpty)
                    {
                        DefaultCellStyle.SelectionForeColor = gridViewStyle.SelectionStyle.StyleColor.TextColor;
                        return;
                    }
                }
                DefaultCellStyle.SelectionForeColor = defaultTextColor;
            }
            else
            {
                if (!gridViewStyle.DisabledTextColor.IsEmpty)
                {
                    DefaultCellStyle.SelectionForeColor = gridViewStyle.DisabledTextColor;
                }
                else if (DefaultCellStyle.SelectionForeColor != defaultTextColor)
                {
                    DefaultCellStyle.SelectionForeColor = defaultTextColor;
                }
            }
        }

        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            // Passing false keeps the base from showing its built-in error dialog when no
            // DataError handler is attached.
            base.OnDataError(false, e);
        }
    }

    /// <summary>
    /// A column header cell that paints with the grid's column color suite. It reads the owning
    /// SageGridView's style and hovered cell, so it expects to live in one.
    /// </summary>
    public class SageGridViewColumnHeaderCell : DataGridViewColumnHeaderCell
    {
        /// <summary>
        /// Used when the chosen color suite entry is empty: a white fill, black text and a black
        /// outer border.
        /// </summary>
        static StyleColor defaultColumnStyle;

        static SageGridViewColumnHeaderCell()
        {
            defaultColumnStyle = new StyleColor();
            defaultColumnStyle.BackgroundColor = Color.White;
            defaultColumnStyle.TextColor = Color.Black;
            defaultColumnStyle.BandColor = new BandColor
            {
                OuterBorderColor = Color.Black
            };
        }

        public SageGridView SageGridView
        {
            get
            {
                return DataGridView as SageGridView;
            }
        }

        protected override void Paint(
            Graphics graphics,
            Rectangle clipBounds,
            Rectangle cellBounds,
            int rowIndex,
            DataGridViewElementStates cellState,
            object value,
            object formattedValue,
            string errorText,
            DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts
            )
        {
            // Nothing is drawn for a header cell without an owning column.
            if (OwningColumn == null)
                return;


            // The bounds grow one pixel to the left and up so that adjacent headers share edges,
            // and the header ending one pixel short of the client's right edge gets one more
            // pixel. For example, with client width 300, X 250 and width 49, 300 - 250 - 49 = 1,
            // so the width becomes 51 and X becomes 249, ending at 300.
            if (SageGridView.ClientRectangle.Width - cellBounds.X - cellBounds.Width == 1)
            {
                cellBounds.Width += 2;
            }
            else
            {
                cellBounds.Width += 1;
            }

            cellBounds.X -= 1;
            cellBounds.Y -= 1;
            cellBounds.Height += 1;

            // Colors are chosen in priority order: disabled, not sortable, pressed or selected,
            // hovered, and then normal or checked depending on whether a sort glyph is shown.
            StyleColor columnStyle;
            if (DataGridView.Enabled == false)
            {
                // If the control is disabled the column header is drawn disabled.
                columnStyle = SortGlyphDirection == SortOrder.None ? SageGridView.GridViewStyle.ColumnStyle.ColorSuite.DisabledColor :
                                        SageGridView.GridViewStyle.ColumnStyle.ColorSuite.DisabledCheckedColor;
            }
            else if (OwningColumn.SortMode == DataGridViewColumnSortMode.NotSortable)
            {
                // If the column cannot be sorted, the normal colors are used.
                columnStyle = SageGridView.GridViewStyle.ColumnStyle.ColorSuite.NormalColor;
            }
            else if ((ButtonState != ButtonState.Normal) || (cellState & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
            {
                columnStyle = SageGridView.GridViewStyle.ColumnStyle.ColorSuite.PressedColor;
            }
            else
            {
                // Hover is matched against the grid's MouseEnteredCell, which OnCellMouseEnter
                // sets and OnCellMouseLeave resets to -2.
                if (SageGridView.MouseEnteredCell.Y == rowIndex && SageGridView.MouseEnteredCell.X == ColumnIndex)
                {
                    columnStyle = SageGridView.GridViewStyle.ColumnStyle.ColorSuite.HoveringColor;
                }
                else
                {
                    columnStyle = SortGlyphDirection == SortOrder.None ? SageGridView.GridViewStyle.ColumnStyle.ColorSuite.NormalColor :
                                        SageGridView.GridViewStyle.ColumnStyle.ColorSuite.CheckedColor;
                }
                
            }

            if (columnStyle.IsEmpty)
            {
                columnStyle = defaultColumnStyle;
            }

            GraphicsUtils.RenderStyledRectangle(graphics, cellBounds, columnStyle, SageGridView.GridViewStyle.ColumnStyle.CornerStyle);

            // The sort arrow is drawn only when the chosen color has an arrow color, inside a
            // 6-pixel strip along the top of the header.
            if (SortGlyphDirection != SortOrder.None)
            {
                if (!columnStyle.ArrowColor.IsEmpty)
                {
                    Rectangle arrowBounds = cellBounds;
                    arrowBounds.Height = 6;

                    switch (SortGlyphDirection)
                    {
                        case SortOrder.Ascending:
                            GraphicsUtils.RenderUpArrow(graphics, arrowBounds, columnStyle.ArrowColor);
                            break;
                        case SortOrder.Descending:
                            GraphicsUtils.RenderDownArrow(graphics, arrowBounds, columnStyle.ArrowColor);
                            break;
                    }
                }
            }

            // The header text is a single line, cut with an ellipsis and centred vertically, and
            // keeps the clipping of the graphics it is drawn on.
            const TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | TextFormatFlags.PreserveGraphicsClipping;

            // Draw text
            GraphicsUtils.DrawString(graphics, (string)formattedValue, cellStyle.Font, columnStyle.TextColor, cellBounds, flags);
        }
    }
}
