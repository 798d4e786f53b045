/*
 * A user control that paints its background from a ControlStyle looked up by name in the
 * ThemeService's runtime theme, and looks it up again whenever the theme changes. The constructor
 * subscribes to ThemeChanged and assigns a null StyleName, which loads the default style. OnPaint
 * fills the control with the style's background and corners before base painting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JalriMex.Presentation.Styles;

namespace JalriMex.Presentation.Controls
{
    public class SageUserControl : UserControl
    {
        ThemeService themeService;

        public SageUserControl()
        {
            themeService = PresentationServiceContainer.GetService<ThemeService>();
            themeService.ThemeChanged += new Action(themeService_ThemeChanged);

            // Turns on user painting and double buffering so OnPaint draws the whole surface.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);

            // Null goes through the setter as "UserControl", and because the field is still null
            // the name differs, so the initial style is loaded.
            StyleName = null;
        }

        string styleName;
        [DefaultValue("UserControl")]
        public string StyleName
        {
            get { return styleName; }
            set
            {
                // Null or empty names select "UserControl"; the style is reloaded only when the
                // name actually changes under a case-sensitive comparison.
                string theValue = string.IsNullOrEmpty(value) ? "UserControl" : value;
                if (string.Compare(styleName, theValue) != 0)
                {
                    styleName = theValue;
                    ResetStyle();
                }
            }
        }

        ControlStyle controlStyle;
        [Browsable(false)]
        public ControlStyle ControlStyle
        {
            get { return controlStyle; }
            set { controlStyle = value; Invalidate(); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Color BackColor
        {
            get { return base.BackColor; }
        }

        void themeService_ThemeChanged()
        {
            ResetStyle();
            this.Invalidate();
        }

        void ResetStyle()
        {
            // Fetches the service again rather than using the field; assigning through the
            // property also invalidates the control.
            ControlStyle = PresentationServiceContainer.GetService<ThemeService>()
                .RuntimeTheme.GetStyle<ControlStyle>(styleName);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // An empty background color skips the fill; Bounds is moved to 0,0 so the fill covers
            // the control in its own coordinates.
            if (!ControlStyle.BackgroundStyleColor.IsEmpty)
            {
                Rectangle rect = Bounds;
                rect.X = 0;
                rect.Y = 0;

                GraphicsUtils.RenderStyledRectangle(e.Graphics,
                    rect, controlStyle.BackgroundStyleColor,
                    controlStyle.CornerStyle);
            }

            base.OnPaint(e);
        }
    }
}
