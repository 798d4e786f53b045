/*
 * Context menu whose look comes from a MenuStyle looked up by StyleName in the ThemeService and
 * passed to a SageToolStripRenderer through a shared ToolStripStyle object.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using JalriMex.Presentation.Styles;

namespace JalriMex.Presentation.Controls
{
	[ToolboxBitmap(typeof(ContextMenuStrip))]
	[ToolboxItem(true)]
	public class SageContextMenuStrip : ContextMenuStrip
	{
		public SageContextMenuStrip()
		{
			this.toolStripStyle = new ToolStripStyle();
			base.RenderMode = ToolStripRenderMode.ManagerRenderMode;
			this.renderer = new SageToolStripRenderer();
			this.Renderer = this.renderer;
			// Runs last because the setter turns null into "ContextMenuStrip" and, through
			// MenuStyle, uses toolStripStyle and renderer, which must already exist.
			this.StyleName = null;
		}

		[DefaultValue("ContextMenuStrip")]
		public string StyleName
		{
			get { return this.styleName; }
			set
			{
				// Null or empty falls back to "ContextMenuStrip"; the style is reloaded only when
				// the name changes.
				string styleName = string.IsNullOrEmpty(value) ? "ContextMenuStrip" : value;
				if (string.Compare(this.styleName, styleName) != 0)
				{
					this.styleName = styleName;
					this.MenuStyle = PresentationServiceContainer.GetService<ThemeService>()
						.RuntimeTheme.GetStyle<MenuStyle>(this.styleName);
				}
			}
		}

		[Browsable(false)]
		public MenuStyle MenuStyle
		{
			get { return this.toolStripStyle.MenuStyle; }
			set 
			{
				this.toolStripStyle.MenuStyle = value;
				// Reassigns the same ToolStripStyle so the renderer sees the new menu style, then
				// repaints.
				this.renderer.ToolStripStyle = this.toolStripStyle;
				this.Invalidate();
			}
		}

		[DefaultValue(typeof(ToolStripRenderMode), "ManagerRenderMode")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new ToolStripRenderMode RenderMode
		{
			get
			{
				return base.RenderMode;
			}
		}

		private string styleName;
		private ToolStripStyle toolStripStyle;
		private SageToolStripRenderer renderer;
	}
}
