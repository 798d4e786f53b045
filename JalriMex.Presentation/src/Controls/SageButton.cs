/*
 * Draws a themed button that can also act as a toggle and can show a wrapped description under its
 * caption. Colors and corner shape come from a ButtonStyle that the ThemeService looks up by
 * StyleName. Mouse events set a normal, hover or pressed state, and each paint picks a StyleColor
 * from that state plus the checked and enabled flags. OnPaint first runs GetPreferredSize, which
 * measures text, description and image into the textSize, descSize and textAreaSize fields that
 * PaintButton and its rectangle helpers read, so painting depends on that call order. Checking
 * raises Checked, while unchecking first raises a cancelable BeforeUncheck.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using JalriMex.Presentation.Styles;

namespace JalriMex.Presentation.Controls
{
	[ToolboxBitmap(typeof(System.Windows.Forms.Button))]
	[ToolboxItem(true)]
	public class SageButton : Button
	{
		/// <summary>
		/// Raised after the button becomes checked, either through IsChecked or a left click; it
		/// cannot be vetoed.
		/// </summary>
		public event EventHandler Checked;
		/// <summary>
		/// Setting Cancel in a handler leaves the button checked and suppresses UnChecked.
		/// </summary>
		public event CancelEventHandler BeforeUncheck;
		public event EventHandler UnChecked;

		public SageButton()
		{
			// UserPaint with double buffering lets OnPaint draw everything itself, and
			// ResizeRedraw repaints on every size change because the layout is centered on the
			// client size.
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw
				| ControlStyles.SupportsTransparentBackColor
				| ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.Opaque, false);

			// Going through the setter while styleName is still null loads the ButtonStyle;
			// without it buttonStyle stays null and the color helpers fail on the first paint.
			this.StyleName = "Button";
			this.desc = string.Empty;
			this.mouseType = MouseActionType.Normal;
			this.ImageIndent = 2;
			// A value of -1 in either dimension means the image's own width or height is used;
			// only positive values override it.
			this.ImageSize = new Size(-1, -1);
			// The field starts at zero, which is not a ContentAlignment member, so this assignment
			// always passes the change check and initializes textFlags.
			this.TextAlign = ContentAlignment.MiddleCenter;
		}

		[DefaultValue("Button")]
		public string StyleName
		{
			get { return styleName; }
			set
			{
				// Null or empty falls back to "Button"; the style is fetched again only when the
				// name actually changes, and the cached color resets to the normal one.
				string styleName = (string.IsNullOrEmpty(value)) ? "Button" : value;
				if (string.Compare(this.styleName, styleName) != 0)
				{
					this.styleName = styleName;
					this.buttonStyle = PresentationServiceContainer.GetService<ThemeService>()
						.RuntimeTheme.GetStyle<ButtonStyle>(this.styleName);
					this.styleColor = this.buttonStyle.ColorSuite.NormalColor;
				}
			}
		}

		[DefaultValue(false)]
		public bool Checkable { get; set; }

		[DefaultValue(false)]
		[Browsable(false)]
		public bool IsChecked
		{
			get { return isChecked; }
			set
			{
				// Ignored unless Checkable; assigning the current value raises no event.
				if (this.Checkable && this.isChecked != value)
				{
					if (value)
					{
						isChecked = true;
						OnChecked(this, EventArgs.Empty);
					}
					else
					{
						CancelEventArgs e = new CancelEventArgs();
						OnBeforeUnCheck(this, e);
						if (!e.Cancel)
						{
							isChecked = false;
							OnUnChecked(this, EventArgs.Empty);
						}
					}
					// Repaints even when a handler cancelled the uncheck.
					this.Invalidate();
				}
			}
		}

		[Browsable(false)]
		public ButtonStyle ButtonStyle
		{
			get { return buttonStyle; }
			set
			{
				// Replaces the style without touching StyleName, so a later StyleName change to a
				// different name overwrites it.
				buttonStyle = value;
				this.Invalidate();
			}
		}

		[Localizable(true)]
		[DefaultValue("")]
		public string Description
		{
			get { return desc; }
			set
			{
				if (string.Compare(desc, value) != 0)
				{
					desc = value;
					this.Invalidate();
				}
			}
		}

		[AmbientValue(null)]
		[DefaultValue(null)]
		public Font DescriptionFont
		{
			// Falls back to the control's Font while unset, so the description follows ambient
			// font changes until a font is assigned.
			get { return (descFont == null) ? base.Font : descFont; }
			set
			{
				if (descFont != value)
				{
					this.descFont = value;
					this.Invalidate();
				}
			}
		}

		[AmbientValue(null)]
		[DefaultValue(null)]
		public Font TextFont
		{
			get { return (font == null) ? base.Font : font; }
			set
			{
				if (font != value)
				{
					this.font = value;
					this.Invalidate();
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Font Font
		{
			get
			{
				return base.Font;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new TextImageRelation TextImageRelation
		{
			// Always image before text; PaintButton places the image left of the caption in every
			// case.
			get { return TextImageRelation.ImageBeforeText; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new ContentAlignment ImageAlign
		{
			get { return base.ImageAlign; }
		}

		[DefaultValue(ContentAlignment.MiddleCenter)]
		public ContentAlignment TextAlign
		{
			get
			{
				return textAlign;
			}
			set
			{
				if (textAlign != value)
				{
					this.textAlign = value;
					// Only these two alignments map to text flags; any other value throws
					// InvalidOperationException.
					switch (this.textAlign)
					{
						case ContentAlignment.MiddleLeft:
							this.textFlags = TextFormatFlags.VerticalCenter;
							break;
						case ContentAlignment.MiddleCenter:
							this.textFlags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
							break;
						default:
							throw new InvalidOperationException("Only support MiddleCenter and MiddleLeft.");
					}
					this.Invalidate();
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Refreshes the measured sizes PaintButton relies on; with Dock None this can also
			// grow the control to fit its content.
			this.GetPreferredSize(this.Size);
			this.PaintButton(e.Graphics);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			this.mouseType = MouseActionType.Hover;
			this.Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			this.mouseType = MouseActionType.Normal;
			this.Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			// Only the left button shows the pressed look.
			if (mevent.Button == MouseButtons.Left)
			{
				this.mouseType = MouseActionType.Click;
				this.Invalidate();
			}
			base.OnMouseDown(mevent);
		}

		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			// Releasing inside the bounds toggles a checkable button on the left button; releasing
			// outside drops the pressed look without toggling.
			if (this.ClientRectangle.Contains(mevent.X, mevent.Y))
			{
				mouseType = MouseActionType.Hover;
				if (this.Checkable && mevent.Button == MouseButtons.Left)
				{
					if (!isChecked)
					{
						this.isChecked = true;
						OnChecked(this, EventArgs.Empty);
					}
					else
					{
						CancelEventArgs e = new CancelEventArgs();
						OnBeforeUnCheck(this, e);
						if (!e.Cancel)
						{
							this.isChecked = false;
							OnUnChecked(this, EventArgs.Empty);
						}
					}
				}
			}
			else
			{
				mouseType = MouseActionType.Normal;
			}
			this.Invalidate();
			base.OnMouseUp(mevent);
		}

		private void OnBeforeUnCheck(object sender, CancelEventArgs e)
		{
			if (this.BeforeUncheck != null)
				this.BeforeUncheck(sender, e);
		}

		private void OnChecked(object sender, EventArgs e)
		{
			if (this.Checked != null)
				this.Checked(sender, e);
		}

		private void OnUnChecked(object sender, EventArgs e)
		{
			if (this.UnChecked != null)
				this.UnChecked(this, e);
		}

		[DefaultValue(2)]
		public int ImageIndent { get; set; }

		[DefaultValue(typeof(Size), "-1 ,-1")]
		public Size ImageSize { get; set; }

		private Rectangle GetImageTextRectangle(Rectangle rect)
		{
			// MiddleLeft starts after the left padding; otherwise the image and caption row is
			// centered, e.g. client width 100 and row width 60 give X 20. Vertical centering uses
			// textAreaSize, which includes the description, so caption and description are
			// centered together.
			if (textAlign == ContentAlignment.MiddleLeft)
				rect.X += Padding.Left;
			else
				rect.X = (rect.Width - this.textSize.Width) / 2;
			rect.Y += (rect.Height - this.textAreaSize.Height) / 2;
			rect.Size = this.textSize;
			return rect;
		}

		private Rectangle GetDescTextRectangle(Rectangle rect, Point offset)
		{
			rect.Y += (rect.Height - this.textAreaSize.Height) / 2 + this.textSize.Height + 4;
			// Position comes entirely from offset, and size from descSize as widened by
			// GetPreferredSize.
			rect.Size = this.descSize;
			rect.Location = offset;
			return rect;
		}

		private void PaintButton(Graphics g)
		{
			switch (this.mouseType)
			{
				case MouseActionType.Normal:
					this.styleColor = GetDefaultStyleColor();
					break;
				case MouseActionType.Hover:
					this.styleColor = GetHoverStyleColor();
					break;
				case MouseActionType.Click:
					this.styleColor = GetPressedStyleColor();
					break;
			}
			// An empty StyleColor skips background, image and text, but the focus rectangle is
			// still drawn.
			if (!this.styleColor.IsEmpty)
			{
				GraphicsUtils.RenderStyledRectangle(g, this.ClientRectangle,
					this.styleColor, this.buttonStyle.CornerStyle);
				Rectangle rect = this.GetImageTextRectangle(ClientRectangle);
				Image image = this.Image;
				if (image != null)
				{
					Rectangle imageRect = rect;
					imageRect.Height = this.ImageSize.Height > 0 ? this.ImageSize.Height : image.Height;
					imageRect.Width = this.ImageSize.Width > 0 ? this.ImageSize.Width : image.Width;
					if (this.Enabled)
						g.DrawImage(image, imageRect);
					else
						ControlPaint.DrawImageDisabled(g, image, imageRect.X, imageRect.Y, Color.Transparent);
					// The caption starts ImageIndent pixels right of the image and takes the rest
					// of the client width.
					rect.X += imageRect.Width + ImageIndent;
					rect.Width = ClientRectangle.Width - rect.X;
				}
				TextFormatFlags flags = this.textFlags | TextFormatFlags.EndEllipsis
					| TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.SingleLine;
				GraphicsUtils.DrawString(g, this.Text, this.TextFont,
					this.styleColor.TextColor, rect, flags);
				if(this.desc != "")
				{
					Point pt = rect.Location;
					// The 4 pixel gap matches the 4 added to the preferred height.
					pt.Y += this.textSize.Height + 4;
					// Centered descriptions span the full width from X 0; left-aligned ones stay
					// after the image, matching the width GetPreferredSize reserved.
					if (textAlign == ContentAlignment.MiddleCenter)
						pt.X = 0;
					TextFormatFlags descFlags = this.textFlags | TextFormatFlags.WordBreak | TextFormatFlags.NoFullWidthCharacterBreak;
					Rectangle descRect = GetDescTextRectangle(this.ClientRectangle, pt);
					GraphicsUtils.DrawString(g, this.Description, this.DescriptionFont,
						this.styleColor.TextColor, descRect, descFlags);
				}
			}
			if (this.Focused)
			{
				int delta = 2;
				// Inset by 2 pixels so the focus rectangle sits inside the styled border.
				Rectangle r = Rectangle.FromLTRB(ClientRectangle.Left + delta, ClientRectangle.Top + delta, ClientRectangle.Right - delta, ClientRectangle.Bottom - delta);
				ControlPaint.DrawFocusRectangle(g, r);
			}
		}

		public override Size GetPreferredSize(Size proposedSize)
		{
			this.textSize = TextRenderer.MeasureText(this.Text, this.TextFont);
			this.descSize = TextRenderer.MeasureText(this.Description, this.DescriptionFont);
			int imageWidth = 0;
			if (this.Image != null)
			{
				// Image width plus ImageIndent widens the caption, and the image height can raise
				// it, so textSize covers the whole image and caption row.
				imageWidth = (ImageSize.Width > 0 ? ImageSize.Width : this.Image.Width) + this.ImageIndent;
				int imageHeight = ImageSize.Height > 0 ? ImageSize.Height : this.Image.Height;
				this.textSize.Height = Math.Max(imageHeight, this.textSize.Height);
				this.textSize.Width += imageWidth;
			}
			// SizeFromClientSize adds the control's non-client border to the row size.
			Size preferredSize = this.SizeFromClientSize(this.textSize);
			if (this.descSize.Height != 0)
			{
				// The description may use the proposed width minus padding when that is wider than
				// the caption row.
				int width = Math.Max(preferredSize.Width, (proposedSize - this.Padding.Size).Width);
				preferredSize.Width = width;
				if (textAlign == ContentAlignment.MiddleLeft)
					width -= imageWidth;
				// Line count is estimated by dividing the single-line width and rounding up: 250
				// over 100 gives 2 remainder 50, so 3 lines, and a 15 pixel line height becomes
				// 45.
				if (width < this.descSize.Width)
				{
					this.descLines = this.descSize.Width / width;
					if (this.descSize.Width % width != 0)
						this.descLines++;
					this.descSize.Height = this.descSize.Height * this.descLines;
				}
				else
				{
					this.descLines = 1;
				}
				preferredSize.Height += this.descSize.Height + 4;
				this.descSize.Width = width;
			}
			// Content size before padding, against which GetImageTextRectangle centers vertically.
			this.textAreaSize = preferredSize;
			preferredSize += this.Padding.Size;
			// Undocked buttons are resized to at least the proposed size, so calls from OnPaint
			// with the current size can grow the control but never shrink it.
			if (this.Dock == DockStyle.None)
			{
				this.Size = new Size(Math.Max(preferredSize.Width, proposedSize.Width),
					Math.Max(preferredSize.Height, proposedSize.Height));
				preferredSize = this.Size;
			}
			return preferredSize;
		}

		/// <summary>
		/// Disabled colors win over hover and pressed in all three helpers, so a disabled button
		/// looks the same in every mouse state.
		/// </summary>
		private StyleColor GetHoverStyleColor()
		{
			StyleColorSuite styleSuite = this.buttonStyle.ColorSuite;
			if (this.isChecked)
			{
				if (!this.Enabled)
					return styleSuite.DisabledCheckedColor;
				else
					return styleSuite.HoveringCheckedColor;
			}
			else
			{
				if (!this.Enabled)
					return styleSuite.DisabledColor;
				else
					return styleSuite.HoveringColor;
			}
		}

		private StyleColor GetDefaultStyleColor()
		{
			StyleColorSuite styleSuite = this.buttonStyle.ColorSuite;
			if (isChecked)
			{
				if (!this.Enabled)
					return styleSuite.DisabledCheckedColor;
				else
					return styleSuite.CheckedColor;
			}
			else
			{
				if (!this.Enabled)
					return styleSuite.DisabledColor;
				else
					return styleSuite.NormalColor;
			}
		}

		private StyleColor GetPressedStyleColor()
		{
			StyleColorSuite styleSuite = this.buttonStyle.ColorSuite;
			if (isChecked)
			{
				if (!this.Enabled)
					return styleSuite.DisabledCheckedColor;
				else
					return styleSuite.PressedCheckedColor;
			}
			else
			{
				if (!this.Enabled)
					return styleSuite.DisabledColor;
				else
					return styleSuite.PressedColor;
			}
		}

		[Flags]
		private enum MouseActionType 
		{
			Normal = 0,
			Hover = 1,
			Click = 2
		}

		private string styleName;
		private bool isChecked;
		private ButtonStyle buttonStyle;
		private MouseActionType mouseType;
		/// <summary>
		/// Color picked by the last paint; PaintButton recomputes it before drawing.
		/// </summary>
		private StyleColor styleColor;
		/// <summary>
		/// Image and caption row size from the last GetPreferredSize call.
		/// </summary>
		private Size textSize;
		private Size descSize;
		private int descLines;

		private TextFormatFlags textFlags;
		private ContentAlignment textAlign;
		/// <summary>
		/// Preferred content size including the description, before padding.
		/// </summary>
		private Size textAreaSize;
		private string desc;
		private Font descFont;
		private Font font;
	}
}
