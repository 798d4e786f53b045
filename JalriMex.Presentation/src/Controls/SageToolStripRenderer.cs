/*
 * Paints tool strips, drop-down menus, context menus and their items from the ToolStripStyle held
 * in the ToolStripStyle property, drawing through GraphicsUtils. GetStyleColor maps an item's kind
 * and state to a StyleColor, and the background, arrow and text handlers all use it. On ordinary
 * strips at runtime, the button, drop-down, split-button and image handlers first call
 * ResizeToolStripItem, which turns off AutoSize and sizes the item from its text, image and
 * padding. When that call changes the size, they skip drawing for that pass. ToolStripStyle has to
 * be assigned before the strip paints, because every handler reads it directly.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using JalriMex.Presentation.Styles;

namespace JalriMex.Presentation.Controls
{
    public class SageToolStripRenderer : ToolStripRenderer
    {
        /// <summary>
        /// Style read by every render handler; the renderer only reads it and never replaces it.
        /// </summary>
        ToolStripStyle toolStripStyle;

        [Browsable(false)]
        public ToolStripStyle ToolStripStyle
        {
            get { return toolStripStyle; }
            set { toolStripStyle = value; }
        }

        /// <summary>
        /// Menu items take the menu styles: the selection style when enabled and selected, the item
        /// style when enabled, and the disabled style otherwise. Checked ToolStripButtons take the
        /// checked variants of the button color suite, and every other item takes the plain
        /// variants. Disabled is tested first and pressed before hovered, so an item that is both
        /// pressed and selected gets the pressed color.
        /// </summary>
        protected StyleColor GetStyleColor(ToolStripItem item)
        {
            if (item is ToolStripMenuItem)
            {
                if (item.Enabled)
                    return item.Selected ?
                        toolStripStyle.MenuStyle.SelectionStyle.StyleColor :
                        toolStripStyle.MenuStyle.MenuItemStyle;
                return toolStripStyle.MenuStyle.DisabledMenuItemStyle;
            }

            StyleColorSuite colorSuite = toolStripStyle.ButtonStyle.ColorSuite;
            ToolStripButton button = item as ToolStripButton;
            // Only ToolStripButton carries a Checked state here; split and drop-down buttons
            // always fall through to the plain colors.
            if (button != null && button.Checked)
            {
                if (!button.Enabled)
                    return colorSuite.DisabledCheckedColor;
                else if (!button.Pressed)
                    if (!button.Selected) return colorSuite.CheckedColor;
                    else return colorSuite.HoveringCheckedColor;
                else return colorSuite.PressedCheckedColor;
            }

            if (!item.Enabled)
                return colorSuite.DisabledColor;
            else if (!item.Pressed)
                if (!item.Selected) return colorSuite.NormalColor;
                else return colorSuite.HoveringColor;
            else return colorSuite.PressedColor;
        }

        /// <summary>
        /// Draws the arrow in the item's current ArrowColor inside the fixed rectangle, nudged one
        /// pixel left for drop-down buttons and five pixels right for menu items. The split-button
        /// and overflow handlers also call this directly with event args they build themselves.
        /// </summary>
        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            ToolStripItem item = e.Item;

            Rectangle rect = e.ArrowRectangle;
            Rectangle fixedRect = GetFixedRectangle(rect.Location, item, rect.Size);
            // ToolStripSplitButton does not derive from ToolStripDropDownButton, so split buttons
            // get no shift here.
            if (item is ToolStripDropDownButton) fixedRect.X -= 1;
            if (item is ToolStripMenuItem) fixedRect.X += 5;

            // The size test uses the rectangle as passed in, not the adjusted one; an empty arrow
            // rectangle or an empty arrow color draws nothing.
            if (rect.Width > 0 && rect.Height > 0)
            {
                ArrowColor arrowColor = GetStyleColor(item).ArrowColor;
                if (!arrowColor.IsEmpty)
                    switch (e.Direction)
                    {
                        case ArrowDirection.Right:
                            GraphicsUtils.RenderRightArrow(e.Graphics, fixedRect, arrowColor);
                            break;
                        case ArrowDirection.Left:
                            GraphicsUtils.RenderLeftArrow(e.Graphics, fixedRect, arrowColor);
                            break;
                        case ArrowDirection.Up:
                            GraphicsUtils.RenderUpArrow(e.Graphics, fixedRect, arrowColor); break;
                        case ArrowDirection.Down:
                            GraphicsUtils.RenderDownArrow(e.Graphics, fixedRect, arrowColor); break;
                    }
            }
        }

        /// <summary>
        /// Context and drop-down menus fill only AffectedBounds with the menu background color.
        /// Other strips paint the whole client rectangle with square corners. If the chosen color
        /// is empty, nothing is painted.
        /// </summary>
        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            if (e.ToolStrip is ContextMenuStrip || e.ToolStrip is ToolStripDropDownMenu)
            {
                if (!toolStripStyle.MenuStyle.BackgroundColor.IsEmpty)
                {
                    GraphicsUtils.FillBackground(e.Graphics, e.AffectedBounds,
                        toolStripStyle.MenuStyle.BackgroundColor);
                }
            }
            else
            {
                if (!toolStripStyle.BackgroundStyleColor.IsEmpty)
                {
                    GraphicsUtils.RenderStyledRectangle(e.Graphics, e.ToolStrip.ClientRectangle,
                        toolStripStyle.BackgroundStyleColor, CornerStyle.Empty);
                }
            }
        }


        /// <summary>
        /// Clearing HidePrefix lets the mnemonic underline show.
        /// </summary>
        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            ToolStripItem item = e.Item;
            string text = GraphicsUtils.FilterString(e.Text);
            e.TextFormat = e.TextFormat & ~System.Windows.Forms.TextFormatFlags.HidePrefix;

            // Context menus always draw text here. Drop-down menus draw here only for the selected
            // item; their other items go to the base renderer with the filtered text. Ordinary
            // strips draw in a rectangle computed from the item's size.
            if (e.ToolStrip is ContextMenuStrip ||
                (e.ToolStrip is ToolStripDropDownMenu && item.Selected))
                 {
                     Color color = item.Enabled ? 
                         (item.Selected ? 
                            toolStripStyle.MenuStyle.SelectionStyle.StyleColor.TextColor : 
                            toolStripStyle.MenuStyle.MenuItemStyle.TextColor) :
                         toolStripStyle.MenuStyle.DisabledMenuItemStyle.TextColor;
                     Rectangle rect = e.TextRectangle;
                     // Right-aligned text is shifted 15 px right of the supplied text rectangle.
                     if ((e.TextFormat & TextFormatFlags.Right) == TextFormatFlags.Right)
                         rect.X += 15;
                     GraphicsUtils.DrawString(e.Graphics, text, item.Font, color,
                         rect, e.TextFormat);
            }
            else if (e.ToolStrip is ToolStripDropDownMenu)
            {
                e.Text = text;
                base.OnRenderItemText(e);
                return;
            }
            else
            {
                // The rectangle is rebuilt from the item's bounds instead of e.TextRectangle, so
                // the text lines up with the size set by ResizeToolStripItem and leaves out the
                // drop-down part.
                Rectangle rect = GetTextRectangle(item);
                if ((e.TextFormat & TextFormatFlags.Right) == TextFormatFlags.Right)
                    rect.X += 15;
                Color textColor = GetStyleColor(item).TextColor;
                GraphicsUtils.DrawString(e.Graphics, text, item.Font, textColor,
                    rect, e.TextFormat);
            }
        }

        /// <summary>
        /// Draws a vertical line at a fixed x of 29 in place of filling the margin. It runs from 3
        /// px below the top to 4 px above the bottom of AffectedBounds; for Y 0 and height 100 that
        /// is 3 to 96. Menu separators in OnRenderSeparator also start at x 29.
        /// </summary>
        protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
        {
            if (!toolStripStyle.MenuStyle.SeparatorColor.IsEmpty)
            {
                Rectangle affectedBounds = e.AffectedBounds;
                int x = 29;
                int yTop = affectedBounds.Y + 3;
                int yBottom = affectedBounds.Y + affectedBounds.Height - 4;
                GraphicsUtils.RenderVerticalSeparator(e.Graphics, x, yTop, yBottom,
                    toolStripStyle.MenuStyle.SeparatorColor);
            }
        }

        /// <summary>
        /// Only menus get a border, drawn in BandColor; ordinary strips are left without one.
        /// </summary>
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            if (e.ToolStrip is ContextMenuStrip || e.ToolStrip is ToolStripDropDownMenu)
            {
                if (!toolStripStyle.MenuStyle.BandColor.IsEmpty)
                {
                    GraphicsUtils.RenderRectangleBorder(e.Graphics, e.AffectedBounds,
                        toolStripStyle.MenuStyle.BandColor);
                }
            }
        }

        /// <summary>
        /// Drawing is skipped in any pass where ResizeToolStripItem changed the item's size.
        /// </summary>
        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStripItem item = e.Item;
            if (!ResizeToolStripItem(e.Graphics, e.ToolStrip, item))
            {
                StyleColor color = GetStyleColor(item);
                if (!color.IsEmpty)
                {
                    Rectangle rect = GetFixedRectangle(item);
                    // The background is drawn one pixel narrower than the item.
                    rect.Width -= 1;
                    GraphicsUtils.RenderStyledRectangle(e.Graphics, rect, color,
                        toolStripStyle.ButtonStyle.CornerStyle);
                }
            }
        }

        /// <summary>
        /// In menus the image is pinned to x 6. On strips with ImageAndText, the position is
        /// recomputed from padding and TextImageRelation so it matches the size from
        /// ResizeAsImageTextItem. For example, TextBeforeImage on a split button 80 wide with right
        /// padding 3 and a 16-px image gives 80 - 3 - 16 - 17 = 44. ImageAboveText keeps the
        /// supplied rectangle.
        /// </summary>
        protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
        {
            ToolStripItem item = e.Item;
            if (!ResizeToolStripItem(e.Graphics, e.ToolStrip, item))
            {
                Image img = e.Image;
                Rectangle rect = e.ImageRectangle;

                if (e.ToolStrip is ToolStripDropDownMenu || e.ToolStrip is ContextMenuStrip)
                {
                    rect.X = 6;
                }
                else if (item.DisplayStyle == ToolStripItemDisplayStyle.ImageAndText)
                {
                    switch (item.TextImageRelation)
                    {
                        case TextImageRelation.TextBeforeImage:
                            rect.X = item.Width - item.Padding.Right - img.Width;
                            // Moves the image left of the drop-down part: 17 px for split buttons
                            // and 15 px for drop-down buttons, the same amounts the resize methods
                            // add.
                            if (item is ToolStripSplitButton) rect.X -= 17;
                            else if (item is ToolStripDropDownButton) rect.X -= 15;
                            break;
                        case TextImageRelation.ImageBeforeText:
                            rect.X = item.Padding.Left;
                            break;
                        case TextImageRelation.ImageAboveText:
                            break;
                        case TextImageRelation.TextAboveImage:
                            rect.Y = item.Height - item.Padding.Bottom - img.Height;
                            break;
                        default:
                            break;
                    }
                }

                if (img != null)
                {
                    // Disabled images are drawn at the rectangle's top-left at their own size, not
                    // scaled to the rectangle.
                    if (item.Enabled)
                        e.Graphics.DrawImage(img, rect);
                    else
                        ControlPaint.DrawImageDisabled(e.Graphics, img,
                            rect.X, rect.Y, Color.Transparent);
                }
            }
        }

        /// <summary>
        /// Same as the button background, except it uses the full fixed rectangle without the
        /// one-pixel trim.
        /// </summary>
        protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStripItem item = e.Item;
            if (!ResizeToolStripItem(e.Graphics, e.ToolStrip, item))
            {
                StyleColor color = GetStyleColor(item);
                if (!color.IsEmpty)
                    GraphicsUtils.RenderStyledRectangle(e.Graphics, GetFixedRectangle(item),
                        color, toolStripStyle.ButtonStyle.CornerStyle);
            }
        }

        /// <summary>
        /// Paints the main and drop-down parts as two rectangles with their own colors and corners,
        /// then draws the down arrow over the drop-down part. The drop-down part is held at 15 px,
        /// and the width is assigned only when it differs.
        /// </summary>
        protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStripItem item = e.Item;
            if (ResizeToolStripItem(e.Graphics, e.ToolStrip, item))
                return;
            ToolStripSplitButton button = (ToolStripSplitButton)item;
            if (button.DropDownButtonWidth != 15)
                button.DropDownButtonWidth = 15;

            // The main part is widened one pixel, and the drop-down part is shifted one pixel
            // left, so the two overlap. The drop-down part also takes the main part's Y and
            // height, so both share any even-height adjustment.
            Rectangle rect = GetFixedRectangle(item, button.ButtonBounds.Size);
            rect.Width += 1;
            Rectangle rectDropDown = button.DropDownButtonBounds;
            rectDropDown.X -= 1;
            rectDropDown.Y = rect.Y;
            rectDropDown.Height = rect.Height;

            CornerStyle buttonCornerStyle = new CornerStyle();
            buttonCornerStyle.CornerRadius = toolStripStyle.ButtonStyle.CornerStyle.CornerRadius;
            // XOR toggles the right-hand corner flags; with a style that rounds all four corners,
            // the main part keeps only its left corners. The drop-down part does the same for the
            // left corners.
            buttonCornerStyle.CornerParts = toolStripStyle.ButtonStyle.CornerStyle.CornerParts ^ CornerParts.Right;
            CornerStyle dropDownCornerStyle = new CornerStyle();
            dropDownCornerStyle.CornerRadius = toolStripStyle.ButtonStyle.CornerStyle.CornerRadius;
            dropDownCornerStyle.CornerParts = toolStripStyle.ButtonStyle.CornerStyle.CornerParts ^ CornerParts.Left;

            StyleColor buttonColor, dropDownColor;
            // Disabled colors both parts. Pressing one part shows it pressed and the other
            // hovered. Hovering colors both parts. Checked colors are not used here.
            if (!button.Enabled)
            {
                buttonColor = toolStripStyle.ButtonStyle.ColorSuite.DisabledColor;
                dropDownColor = toolStripStyle.ButtonStyle.ColorSuite.DisabledColor;
            }
            else if (button.ButtonPressed)
            {
                buttonColor = toolStripStyle.ButtonStyle.ColorSuite.PressedColor;
                dropDownColor = toolStripStyle.ButtonStyle.ColorSuite.HoveringColor;
            }
            else if (button.DropDownButtonPressed)
            {
                buttonColor = toolStripStyle.ButtonStyle.ColorSuite.HoveringColor;
                dropDownColor = toolStripStyle.ButtonStyle.ColorSuite.PressedColor;
            }
            else if (button.Selected)
            {
                buttonColor = toolStripStyle.ButtonStyle.ColorSuite.HoveringColor;
                dropDownColor = toolStripStyle.ButtonStyle.ColorSuite.HoveringColor;
            }
            else
            {
                buttonColor = toolStripStyle.ButtonStyle.ColorSuite.NormalColor;
                dropDownColor = toolStripStyle.ButtonStyle.ColorSuite.NormalColor;
            }

            if (!buttonColor.IsEmpty)
            {
                GraphicsUtils.RenderStyledRectangle(e.Graphics, rect, buttonColor,
                    buttonCornerStyle);
            }
            if (!dropDownColor.IsEmpty)
            {
                GraphicsUtils.RenderStyledRectangle(e.Graphics, rectDropDown,
                    dropDownColor, dropDownCornerStyle);
            }

            // Undoes the one-pixel left shift, so the arrow sits in the drop-down part's own
            // bounds.
            rectDropDown.X += 1;
            OnRenderArrow(new ToolStripArrowRenderEventArgs(e.Graphics,
                button, rectDropDown, Color.Empty, ArrowDirection.Down));
        }

        /// <summary>
        /// Only enabled, selected items get a background. It starts at x 2 and is 3 px narrower
        /// than the item. In context menus it is also narrowed by the horizontal padding: a 150-px
        /// item with padding 2 and 2 gets 147, then 143.
        /// </summary>
        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStripItem item = e.Item;
            if (item.Enabled && item.Selected)
            {
                if (!toolStripStyle.MenuStyle.SelectionStyle.IsEmpty)
                {
                    Rectangle rect = new Rectangle(2, 0, item.Width - 3, item.Height);
                    if (item.Owner is ContextMenuStrip)
                        rect.Width = rect.Width - (item.Padding.Left + item.Padding.Right);
                    GraphicsUtils.RenderSelectionRectangle(e.Graphics, rect,
                            toolStripStyle.MenuStyle.SelectionStyle);
                }
            }
        }

        /// <summary>
        /// In menus the line runs at half the item height, from x 29 to 3 px before rect.Right. On
        /// strips the line is placed one pixel before the middle, clamped at 0, and spans the
        /// inside of the padding, one pixel in from each end. For example, a vertical separator 6
        /// wide gets x 2.
        /// </summary>
        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            ToolStripItem item = e.Item;
            Rectangle rect = item.Bounds;

            if (e.ToolStrip is ContextMenuStrip || e.ToolStrip is ToolStripDropDownMenu)
            {
                if (!toolStripStyle.MenuStyle.SeparatorColor.IsEmpty)
                {
                    int y = rect.Height / 2;
                    int left = 29;
                    int right = rect.Right - 3;
                    GraphicsUtils.RenderHorizontalSeparator(e.Graphics, left, right, y,
                            toolStripStyle.MenuStyle.SeparatorColor);
                }
            }
            else if (!toolStripStyle.SeparatorColor.IsEmpty)
            {
                if (e.Vertical)
                {
                    int x = Math.Max(0, rect.Width / 2 - 1);
                    int yTop = item.Padding.Top + 1;
                    int yBottom = rect.Height - item.Padding.Bottom - 1;
                    GraphicsUtils.RenderVerticalSeparator(e.Graphics, x, yTop, yBottom,
                            toolStripStyle.SeparatorColor);
                }
                else
                {
                    int y = Math.Max(0, rect.Height / 2 - 1);
                    int left = item.Padding.Left + 1;
                    int right = rect.Width - item.Padding.Right - 1;
                    GraphicsUtils.RenderHorizontalSeparator(e.Graphics, left, right, y,
                            toolStripStyle.SeparatorColor);
                }
            }
        }

        /// <summary>
        /// Draws only a down arrow, with no background, in a rectangle half again as tall as the
        /// item; a 24-px-high item gives 36.
        /// </summary>
        protected override void OnRenderOverflowButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStripItem item = e.Item;
            OnRenderArrow(new ToolStripArrowRenderEventArgs(e.Graphics, item,
                new Rectangle(0, 0, item.Width, item.Height + item.Height / 2),
                Color.Empty, ArrowDirection.Down));
        }

        protected override void OnRenderToolStripPanelBackground(ToolStripPanelRenderEventArgs e)
        {
            if (!toolStripStyle.BackgroundStyleColor.IsEmpty)
            {
                GraphicsUtils.RenderStyledRectangle(e.Graphics, e.ToolStripPanel.ClientRectangle,
                    toolStripStyle.BackgroundStyleColor, CornerStyle.Empty);
                // Setting Handled only after painting leaves the panel's own background painting
                // in place when the style color is empty.
                e.Handled = true;
            }
        }




        /// <summary>
        /// These overloads place the rectangle at the item's local origin unless a location is
        /// given.
        /// </summary>
        Rectangle GetFixedRectangle(ToolStripItem item)
        {
            return GetFixedRectangle(item, item.Size);
        }
        Rectangle GetFixedRectangle(ToolStripItem item, Size size)
        {
            Point location = Point.Empty;
            return GetFixedRectangle(location, item, size);
        }
        /// <summary>
        /// When the owning strip's height is even, the rectangle moves down one pixel and loses one
        /// pixel of height. For an owner 26 high, a 22x20 item becomes (0, 1, 22, 19); odd heights
        /// and items with no owner are unchanged.
        /// </summary>
        Rectangle GetFixedRectangle(Point location, ToolStripItem item, Size size)
        {
            if ((item.Owner != null) && ((item.Owner.Height % 2) == 0))
            {
                location.Y += 1;
                size.Height -= 1;
            }
            return new Rectangle(location, size);
        }

        /// <summary>
        /// Measured text is truncated and padded by one pixel; 40.3 becomes 41. Side-by-side
        /// layouts add the widths plus a 4-px gap and take the taller height. Stacked layouts take
        /// the wider width and add the heights plus 2. For a split button with 41-px text, a 16-px
        /// image and padding 2 on each side, the width is 17 + 41 + 16 + 4 + 4 = 82. Returns true
        /// when either dimension changed.
        /// </summary>
        bool ResizeAsImageTextItem(Graphics g, ToolStripItem item)
        {
            bool changed = false;
            SizeF textSize = g.MeasureString(item.Text, item.Font);
            int w1 = (int)(textSize.Width) + 1, h1 = (int)(textSize.Height) + 1;
            int w2 = item.Image.Width, h2 = item.Image.Height;
            int w = 0, h = 0;
            // Extra width for the drop-down part, matching the amounts subtracted in
            // GetTextRectangleFromTextItem and OnRenderItemImage.
            if (item is ToolStripSplitButton) w += 17;
            else if (item is ToolStripDropDownButton) w += 15;
            switch (item.TextImageRelation)
            {
                case TextImageRelation.TextBeforeImage:
                case TextImageRelation.ImageBeforeText:
                    w += w1 + w2 + item.Padding.Left + item.Padding.Right + 4;
                    if (item.Width != w) { item.Width = w; changed = true; }
                    h += Math.Max(h1, h2) + item.Padding.Top + item.Padding.Bottom;
                    if (item.Height != h) { item.Height = h; changed = true; }
                    break;
                case TextImageRelation.TextAboveImage:
                case TextImageRelation.ImageAboveText:
                    w += Math.Max(w1, w2) + item.Padding.Left + item.Padding.Right;
                    if (item.Width != w) { item.Width = w; changed = true; }
                    h += h1 + h2 + item.Padding.Top + item.Padding.Bottom + 2;
                    if (item.Height != h) { item.Height = h; changed = true; }
                    break;
                default:
                    break;
            }
            return changed;
        }

        /// <summary>
        /// Sizes the item to the image plus padding, with the same drop-down allowance; returns
        /// true when either dimension changed.
        /// </summary>
        bool ResizeAsImageItem(ToolStripItem item)
        {
            bool changed = false;
            int wImage = item.Image.Width, hImage = item.Image.Height;
            int w = wImage + item.Padding.Left + item.Padding.Right;
            if (item is ToolStripSplitButton) w += 17;
            else if (item is ToolStripDropDownButton) w += 15;
            if (item.Width != w) { item.Width = w; changed = true; }
            int h = hImage + item.Padding.Top + item.Padding.Bottom;
            if (item.Height != h) { item.Height = h; changed = true; }
            return changed;
        }

        bool ResizeAsTextItem(Graphics g, ToolStripItem item)
        {
            // Empty or whitespace-only text falls back to the fixed blank width.
            if (string.IsNullOrEmpty(item.Text.Trim()))
                return ResizeAsBlankItem(item);

            bool changed = false;
            SizeF textSize = g.MeasureString(item.Text, item.Font);
            int wText = (int)(textSize.Width) + 1;
            int hText = (int)(textSize.Height) + 1;

            int w = wText + item.Padding.Left + item.Padding.Right;
            if (item is ToolStripSplitButton) w += 17;
            else if (item is ToolStripDropDownButton) w += 15;
            if (item.Width != w) { item.Width = w; changed = true; }
            int h = hText + item.Padding.Top + item.Padding.Bottom;
            if (item.Height != h) { item.Height = h; changed = true; }

            return changed;
        }

        /// <summary>
        /// Blank items get a fixed width of 40 px and keep their current height.
        /// </summary>
        bool ResizeAsBlankItem(ToolStripItem item)
        {
            bool changed = false;
            int w = 40;
            if (item.Width != w) { item.Width = w; changed = true; }
            return changed;
        }

        /// <summary>
        /// Runs only at runtime, not in the designer, and only on strips that are not menus.
        /// Turning AutoSize off on every call keeps automatic layout from replacing the computed
        /// size. Items without an image fall back to text or blank sizing. A true result tells
        /// callers to skip drawing for this pass.
        /// </summary>
        bool ResizeToolStripItem(Graphics g, ToolStrip toolStrip, ToolStripItem item)
        {
            bool changed = false;
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime &&
                !(toolStrip is ContextMenuStrip) &&
                !(toolStrip is ToolStripDropDownMenu))
            {
                item.AutoSize = false;
                switch (item.DisplayStyle)
                {
                    case ToolStripItemDisplayStyle.ImageAndText:
                        changed = item.Image == null ? ResizeAsTextItem(g, item) :
                            ResizeAsImageTextItem(g, item);
                        break;
                    case ToolStripItemDisplayStyle.Image:
                        changed = item.Image == null ? ResizeAsBlankItem(item) :
                            ResizeAsImageItem(item);
                        break;
                    case ToolStripItemDisplayStyle.Text:
                        changed = ResizeAsTextItem(g, item);
                        break;
                    case ToolStripItemDisplayStyle.None:
                        changed = ResizeAsBlankItem(item);
                        break;
                }
            }
            return changed;
        }



        /// <summary>
        /// Display styles other than Text and ImageAndText return item.Bounds unchanged, in the
        /// owner's coordinates rather than the item's.
        /// </summary>
        Rectangle GetTextRectangle(ToolStripItem item)
        {
            Rectangle rect = item.Bounds;
            switch (item.DisplayStyle)
            {
                case ToolStripItemDisplayStyle.ImageAndText:
                    rect = item.Image == null ? GetTextRectangleFromTextItem(item) :
                        GetTextRectangleFromImageTextItem(item);
                    break;
                case ToolStripItemDisplayStyle.Text:
                    rect = GetTextRectangleFromTextItem(item);
                    break;
            }
            return rect;
        }

        /// <summary>
        /// Item-local bounds without the drop-down part: 17 px for split buttons and 15 px for
        /// drop-down buttons.
        /// </summary>
        protected Rectangle GetTextRectangleFromTextItem(ToolStripItem item)
        {
            Rectangle rect = item.Bounds;
            rect.X = 0;
            rect.Y = 0;
            if (item is ToolStripSplitButton) rect.Width -= 17;
            else if (item is ToolStripDropDownButton) rect.Width -= 15;
            return rect;
        }

        /// <summary>
        /// Removes the image, a 2-px gap and the padding on the image's side. For an 82-wide split
        /// button with ImageBeforeText, padding 2 and 2 and a 16-px image, the width drops to 65, X
        /// becomes 2 + 16 + 2 = 20, and the width becomes 65 - (20 + 2) = 43.
        /// </summary>
        Rectangle GetTextRectangleFromImageTextItem(ToolStripItem item)
        {
            Rectangle rect = item.Bounds;
            rect.X = 0;
            rect.Y = 0;
            if (item is ToolStripSplitButton) rect.Width -= 17;
            else if (item is ToolStripDropDownButton) rect.Width -= 15;
            switch (item.TextImageRelation)
            {
                case TextImageRelation.TextBeforeImage:
                    rect.X = item.Padding.Left;
                    rect.Width = rect.Width - (rect.X + item.Padding.Right + item.Image.Width + 2);
                    break;
                case TextImageRelation.ImageBeforeText:
                    rect.X = item.Padding.Left + item.Image.Width + 2;
                    rect.Width = rect.Width - (rect.X + item.Padding.Right);
                    break;
                case TextImageRelation.TextAboveImage:
                    rect.Y = item.Padding.Top;
                    rect.Height = rect.Height - (rect.Y + item.Padding.Bottom + item.Image.Height + 2);
                    break;
                case TextImageRelation.ImageAboveText:
                    rect.Y = item.Padding.Top + item.Image.Height + 2;
                    rect.Height = rect.Height - (rect.Y + item.Padding.Bottom);
                    break;
                default:
                    break;
            }
            return rect;
        }
    }
}
