namespace JalriMex.Presentation
{
	using System.Collections.Generic;
	using System.IO;
	using System.Reflection;

	/// <summary>
	/// Manage themes
	/// </summary>
	public class ThemeService : IPresentationService, System.IDisposable
	{
		/// <summary>
		/// Keys compare case-insensitively; the built-in theme is stored under the empty string.
		/// </summary>
		private Dictionary<string, Theme> themes;
		private Theme runtimeTheme;

		/// <summary>
		/// Initializes a new instance of the <see cref="ThemeService"/> class.
		/// </summary>
		public ThemeService()
		{
			this.themes = new Dictionary<string, Theme>(System.StringComparer.OrdinalIgnoreCase);
		}

		~ThemeService()
		{
			this.Dispose(false);
		}

		/// <summary>
		/// Gets the runtime theme.
		/// </summary>
		/// <value>
		/// The runtime theme.
		/// </value>
		public Theme RuntimeTheme
		{
			get
			{
				// The first read loads the built-in resource theme and makes it current without
				// raising ThemeChanged.
				if (this.runtimeTheme == null)
				{
					lock (this)
					{
						if (this.runtimeTheme == null)
						{
							this.LoadTheme(string.Empty);
							this.runtimeTheme = this.themes[string.Empty];
						}
					}
				}

				return this.runtimeTheme;
			}
		}

		/// <summary>
		/// Changes the theme.
		/// </summary>
		/// <param name="name">The name.</param>
		public void ChangeTheme(string name)
		{
			// Loads on first use and caches the result. A null name throws ArgumentNullException
			// from ContainsKey.
			if (!this.themes.ContainsKey(name))
			{
				lock (this)
				{
					if (!this.themes.ContainsKey(name))
					{
						this.LoadTheme(name);
					}
				}
			}

			// The event fires only when the current theme's Name differs by ordinal comparison
			// from the requested name.
			if (this.runtimeTheme == null || this.runtimeTheme.Name != name)
			{
				this.runtimeTheme = this.themes[name];
				this.OnThemeChanged();
			}
		}

		/// <summary>
		/// Called when [theme changed].
		/// </summary>
		protected virtual void OnThemeChanged()
		{
			// Runs first, so listeners see the state after the reset.
			GraphicsUtils.Reset();

			if (this.ThemeChanged != null)
			{
				this.ThemeChanged();
			}
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		/// <param name="disposing">
		///   <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
		/// </param>
		protected virtual void Dispose(bool disposing)
		{
			// The runtime theme is one of the cached themes, so it is disposed here too.
			if (disposing)
			{
				foreach (string key in this.themes.Keys)
				{
					Theme item = this.themes[key];
					item.Dispose();
					item = null;
				}

				this.themes.Clear();
				this.themes = null;
			}
		}

		/// <summary>
		/// Occurs when [theme changed].
		/// </summary>
		public event System.Action ThemeChanged;

		#region IDisposable members

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		#endregion

		#region Load theme

		/// <summary>
		/// Loads the theme.
		/// </summary>
		/// <param name="name">The theme name.</param>
		private void LoadTheme(string name)
		{
			Assembly assembly = typeof(ThemeService).Assembly;
			Theme theme = new Theme(name);

			if (string.IsNullOrEmpty(name))
			{
				theme.LoadTheme(assembly, "JalriMex.Presentation.Theme.config");
			}
			else
			{
				// A name such as "Dark" reads Theme/Dark/Theme.config beside the assembly file.
				var path = Path.Combine(Path.GetDirectoryName(assembly.Location), "Theme", name);
				theme.LoadTheme(path, "Theme.config");
			}

			// Add throws on a duplicate name; callers check the cache under the lock first.
			this.themes.Add(name, theme);
		}

		#endregion Load theme
	}
}
