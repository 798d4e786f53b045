namespace JalriMex.Presentation
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Reflection;
	using System.Xml;
	using JalriMex.Presentation.Controls;
	using JalriMex.Presentation.Styles;
	using System.Windows.Forms;

	/// <summary>
	/// Storage all styles and images
	/// </summary>
	public sealed class Theme : IDisposable
	{
		/// <summary>
		/// Keys compare with OrdinalIgnoreCase, so "Menu" and "menu" name the same style.
		/// </summary>
		private Dictionary<string, IStyle> styles;
		/// <summary>
		/// LoadTheme sets this when it reads an Images element. The Images getter runs it once, on
		/// first access; without an Images element it stays null and the set stays empty.
		/// </summary>
		private Action loadImagesCallback;
		private Images images;
		/// <summary>
		/// Guards the lazy creation of images in the Images getter.
		/// </summary>
		private object syncObj;

		/// <summary>
		/// Initializes a new instance of the <see cref="Theme"/> class.
		/// </summary>
		/// <param name="name">The theme name.</param>
		public Theme(string name)
		{
			this.Name = name;
			this.styles = new Dictionary<string, IStyle>(StringComparer.OrdinalIgnoreCase);
			this.syncObj = new object();
		}

		~Theme()
		{
			this.Dispose(false);
		}

		/// <summary>
		/// Images load lazily: the first call to any image member builds the set and runs
		/// loadImagesCallback. The second null check inside the lock keeps two racing threads from
		/// loading twice.
		/// </summary>
		private Images Images
		{
			get
			{
				if (this.images == null)
				{
					lock (this.syncObj)
					{
						if (this.images == null)
						{
							// The field must be assigned before the callback runs, because
							// AddImage writes through this.images rather than this property.
							// Swapping these lines would leave AddImage seeing null.
							this.images = new Images();
							if (this.loadImagesCallback != null)
							{
								this.loadImagesCallback();
							}
						}
					}
				}

				return this.images;
			}
		}

		/// <summary>
		/// Only the managed path releases anything; the finalizer calls this with false, which does
		/// nothing.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.images != null)
				{
					this.images.Dispose();
					this.images = null;
				}

				this.styles.Clear();
				// After disposal styles is null, so Styles, AddStyle and a GetStyle with a
				// non-empty name throw NullReferenceException.
				this.styles = null;
			}
		}

		#region public properties

		/// <summary>
		/// Gets or sets the theme name.
		/// </summary>
		/// <value>
		/// The theme name.
		/// </value>
		public string Name { get; private set; }

		/// <summary>
		/// Gets the styles within the theme.
		/// </summary>
		/// <value>
		/// The styles within the theme.
		/// </value>
		public IStyle[] Styles
		{
			get
			{
				// Returns a snapshot copy, so changing the array does not change the theme.
				IStyle[] tmp = new IStyle[this.styles.Count];
				this.styles.Values.CopyTo(tmp, 0);

				return tmp;
			}
		}

		#endregion

		#region public method

		/// <summary>
		/// Adds the style.
		/// </summary>
		/// <param name="style">The style.</param>
		/// <remarks>If the named style is existed, will not execute again.</remarks>
		public void AddStyle(IStyle style)
		{
			// The first style added under a name wins; a later one with the same case-insensitive
			// name is dropped silently.
			if (!this.styles.ContainsKey(style.Name))
			{
				lock (this)
				{
					if (!this.styles.ContainsKey(style.Name))
					{
						this.styles.Add(style.Name, style);
					}
				}
			}
		}

		/// <summary>
		/// Gets the style by the specified name.
		/// </summary>
		/// <typeparam name="T">The style type..</typeparam>
		/// <param name="name">The name.</param>
		/// <returns>
		/// Returns the style by the specified name.
		/// </returns>
		public T GetStyle<T>(string name) where T : IStyle
		{
			// Returns default(T), null for reference types, when the name is null, empty or
			// unknown. A stored style that is not a T throws InvalidCastException.
			if (!string.IsNullOrEmpty(name) && this.styles.ContainsKey(name))
			{
				IStyle style = this.styles[name];
				return (T)style;
			}

			return default(T);
		}

		/// <summary>
		/// Gets the pixel 16x16 image within theme.
		/// </summary>
		/// <param name="name">The image name.</param>
		/// <returns>Returns the pixel 16x16 image.</returns>
		public Image GetPixel16Image(string name)
		{
			// An index of -1 means the name is not in the 16x16 list.
			int index = GetPixel16ImageIndex(name);
			if (index != -1)
			{
				return this.Pixel16ImageList.Images[index];
			}

			return null;
		}

		/// <summary>
		/// Gets the pixel 32x32 image within theme.
		/// </summary>
		/// <param name="name">The image name.</param>
		/// <returns>Returns the pixel 32x32} image.</returns>
		public Image GetPixel32Image(string name)
		{
			int index = GetPixel32ImageIndex(name);
			if (index != -1)
			{
				return this.Pixel32ImageList.Images[index];
			}

			return null;
		}

		/// <summary>
		/// Gets the nonstandard image within theme.
		/// </summary>
		/// <param name="name">The image name.</param>
		/// <returns>Returns teh nonstandard image.</returns>
		public Image GetNonstandardImage(string name)
		{
			// A null name throws ArgumentNullException from the dictionary lookup.
			if (this.NonstandardImages.ContainsKey(name))
			{
				return this.NonstandardImages[name];
			}

			return null;
		}

		/// <summary>
		/// Gets the pixel 16x16 icon within theme.
		/// </summary>
		/// <param name="name">The icon name.</param>
		/// <returns>
		/// Returns the pixel 16x16 icon.
		/// </returns>
		public Icon GetPixel16Icon(string name)
		{
			int index = GetPixel16ImageIndex(name);
			if (index != -1)
			{
				return ToIcon(this.Pixel16ImageList.Images[index]);
			}

			return null;
		}

		/// <summary>
		/// Gets the pixel 32x32 icon within theme.
		/// </summary>
		/// <param name="name">The icon name.</param>
		/// <returns>
		/// Returns the pixel 32x32 icon.
		/// </returns>
		public Icon GetPixel32Icon(string name)
		{
			int index = GetPixel32ImageIndex(name);
			if (index != -1)
			{
				return ToIcon(this.Pixel32ImageList.Images[index]);
			}

			return null;
		}

		/// <summary>
		/// Gets the nonstandard icon within theme.
		/// </summary>
		/// <param name="name">The icon name.</param>
		/// <returns>
		/// Returns the nonstandard icon.
		/// </returns>
		public Icon GetNonstandardIcon(string name)
		{
			if (this.NonstandardImages.ContainsKey(name))
			{
				return ToIcon(this.NonstandardImages[name]);
			}

			return null;
		}

		/// <summary>
		/// The image is re-encoded as PNG, which keeps its alpha channel. It is then read back as a
		/// Bitmap so GetHicon can make a native icon handle from it. The icon returned is a copy that
		/// owns its own handle; the first handle is destroyed on Windows, the only system with that
		/// call.
		/// </summary>
		private static Icon ToIcon(Image image)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				image.Save(ms, ImageFormat.Png);
				using (Bitmap bitmap = new Bitmap(ms))
				{
					IntPtr handle = bitmap.GetHicon();
					Icon icon = (Icon)Icon.FromHandle(handle).Clone();
					if (Win32.OperationSystem != OperationSystemName.Unknow)
					{
						Win32.DestroyIcon(handle);
					}

					return icon;
				}
			}
		}

		/// <summary>
		/// Gets the index in the <see cref="Pixel16ImageList"/> within theme.
		/// </summary>
		/// <param name="name">The image name.</param>
		/// <returns>Returns the index in the <see cref="Pixel16ImageList"/>.</returns>
		public int GetPixel16ImageIndex(string name)
		{
			return this.Images.GetPixel16ImageIndex(name);
		}

		/// <summary>
		/// Gets the index in the <see cref="Pixel32ImageList"/> within theme.
		/// </summary>
		/// <param name="name">The image name.</param>
		/// <returns>Returns the index in the <see cref="Pixel32ImageList"/>.</returns>
		public int GetPixel32ImageIndex(string name)
		{
			return this.Images.GetPixel32ImageIndex(name);
		}

		#endregion public method

		#region public properties

		/// <summary>
		/// Gets the pixel 16x16 <see cref="ImageList"/> within theme.
		/// </summary>
		/// <value>
		/// The pixel 16x16 <see cref="ImageList"/>.
		/// </value>
		public ImageList Pixel16ImageList
		{
			get
			{
				return this.Images.Pixel16ImageList;
			}
		}

		/// <summary>
		/// Gets the pixel 32x32 <see cref="ImageList"/> within theme.
		/// </summary>
		/// <value>
		/// The pixel 32x32 <see cref="ImageList"/>.
		/// </value>
		public ImageList Pixel32ImageList
		{
			get
			{
				return this.Images.Pixel32ImageList;
			}
		}

		/// <summary>
		/// Gets the nonstandard images within theme.
		/// </summary>
		/// <value>
		/// The nonstandard images within theme.
		/// </value>
		public Dictionary<string, Image> NonstandardImages
		{
			get
			{
				return this.Images.NonstandardImages;
			}
		}

		#endregion

		#region IDisposable

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion IDisposable

		#region load and save style

		/// <summary>
		/// Loads the theme.
		/// </summary>
		/// <param name="assembly">The assembly.</param>
		/// <param name="resourceName">Name of the resource.</param>
		/// <returns>Returns theme.</returns>
		public Theme LoadTheme(Assembly assembly, string resourceName)
		{
			// Style elements are parsed now. The Images element is kept as XML text and parsed
			// only when images are first needed.
			using (Stream stream = assembly.GetManifestResourceStream(resourceName))
			using (XmlReader reader = XmlReader.Create(stream))
			{
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						switch (reader.Name)
						{
							case "Styles":
								this.LoadStyles(reader);
								break;
							case "Images":
								{
									// ReadOuterXml consumes the whole Images element and leaves
									// the reader after it, so the loop carries on with the next
									// node.
									string xml = reader.ReadOuterXml();
									// The closure captures the assembly, so icons are later read
									// from that same assembly's resources. A second Images element
									// replaces the earlier callback.
									this.loadImagesCallback = () =>
									{
										this.LoadImages(xml, assembly);
									};
								}
								break;
						}
					}
				}
			}

			return this;
		}

		/// <summary>
		/// Loads the theme.
		/// </summary>
		/// <param name="path">The theme path.</param>
		/// <param name="fileName">The theme file name.</param>
		/// <returns>
		/// Returns theme.
		/// </returns>
		public Theme LoadTheme(string path, string fileName)
		{
			// path is also the base for icon files: an image named "save.png" loads from
			// path/Icons/save.png.
			string file = Path.Combine(path, fileName);
			using (XmlReader reader = XmlReader.Create(file))
			{
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						switch (reader.Name)
						{
							case "Styles":
								this.LoadStyles(reader);
								break;
							case "Images":
								{
									string xml = reader.ReadOuterXml();
									this.loadImagesCallback = () =>
									{
										this.LoadImages(xml, path);
									};
								}
								break;
						}
					}
				}
			}

			return this;
		}

		/// <summary>
		/// Loads the theme from file.
		/// </summary>
		/// <param name="file">The theme file.</param>
		/// <returns>Returns theme.</returns>
		public Theme LoadThemeFromFile(string file)
		{
			// Splitting the path makes the file's own folder the base for its Icons folder.
			string path = Path.GetDirectoryName(file);
			string fileName = Path.GetFileName(file);

			return this.LoadTheme(path, fileName);
		}

		/// <summary>
		/// Saves theme to file.
		/// </summary>
		/// <param name="file">The file path.</param>
		public void SaveThemeToFile(string file)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;

			// Writes a Theme root holding Styles and then Images, the layout LoadTheme reads back.
			using (XmlWriter writer = XmlWriter.Create(file, settings))
			{
				writer.WriteStartElement("Theme");

				this.SaveStylesToXml(writer);
				this.SaveImagesToXml(writer);

				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Reads child elements until the closing Styles tag, so the caller's loop resumes after
		/// the section. Element names not listed are skipped. Each listed one is handed to its
		/// style, which reads its own content.
		/// </summary>
		private void LoadStyles(XmlReader reader)
		{
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Styles")
				{
					return;
				}

				if (reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "Menu":
							{
								MenuStyle menuStyle = new MenuStyle();
								this.AddStyle(menuStyle.LoadFromXml(reader));
							}
							break;
						case "ToolStrip":
							{
								ToolStripStyle toolStripStyle = new ToolStripStyle();
								this.AddStyle(toolStripStyle.LoadFromXml(reader));
							}
							break;
						case "GridView":
							{
								GridViewStyle gridViewStyle = new GridViewStyle();
								this.AddStyle(gridViewStyle.LoadFromXml(reader));
							}
							break;
						case "TabControl":
							{
								TabControlStyle tabControlStyle = new TabControlStyle();
								this.AddStyle(tabControlStyle.LoadFromXml(reader));
							}
							break;
						case "TreeView":
							{
								TreeViewStyle treeViewStyle = new TreeViewStyle();
								this.AddStyle(treeViewStyle.LoadFromXml(reader));
							}
							break;
						case "Control":
							{
								ControlStyle controlStyle = new ControlStyle();
								this.AddStyle(controlStyle.LoadFromXml(reader));
							}
							break;
						case "Form":
							{
								FormStyle formStyle = new FormStyle();
								this.AddStyle(formStyle.LoadFromXml(reader));
							}
							break;
						case "Button":
							{
								ButtonStyle buttonStyle = new ButtonStyle();
								this.AddStyle(buttonStyle.LoadFromXml(reader));
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Loads the images.
		/// </summary>
		/// <param name="xml">The images xml.</param>
		/// <param name="assembly">The assembly.</param>
		private void LoadImages(string xml, Assembly assembly)
		{
			using (var stringReader = new StringReader(xml))
			using (XmlReader xmlReader = XmlReader.Create(stringReader))
			{
				// Does nothing when the section holds no Image element. The do-while below needs
				// the reader already positioned on the first one.
				if (xmlReader.ReadToDescendant("Image"))
				{
					this.LoadImages(xmlReader, assembly);
				}
			}
		}

		private void LoadImages(XmlReader reader, Assembly assembly)
		{
			do
			{
				// Reads the element text and moves past its end tag. That can leave the reader on
				// the next Image already (unindented XML), which IsStartElement finds; otherwise
				// ReadToNextSibling looks further.
				var name = reader.ReadElementContentAsString();
				// An image named "save.png" maps to the resource
				// "JalriMex.Presentation.Icons.save.png".
				this.AddImage(name, string.Format("JalriMex.Presentation.Icons.{0}", name), assembly);
			} while (reader.IsStartElement("Image") || reader.ReadToNextSibling("Image"));
		}

		/// <summary>
		/// Loads the images.
		/// </summary>
		/// <param name="xml">The images xml.</param>
		/// <param name="path">The path.</param>
		private void LoadImages(string xml, string path)
		{
			using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
			{
				if (reader.ReadToDescendant("Image"))
				{
					this.LoadImages(reader, path);
				}
			}
		}

		private void LoadImages(XmlReader reader, string path)
		{
			do
			{
				var name = reader.ReadElementContentAsString();
				this.AddImage(name, Path.Combine(path, "Icons", name));
			} while (reader.IsStartElement("Image") || reader.ReadToNextSibling("Image"));
		}

		/// <summary>
		/// Adds the image to theme.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="fileName">Name of the file.</param>
		private void AddImage(string name, string fileName)
		{
			this.images.AddFromFile(name, fileName);
		}

		/// <summary>
		/// Adds the image to theme.
		/// </summary>
		/// <param name="name">The image alias.</param>
		/// <param name="resourceName">The resource name.</param>
		/// <param name="assembly">The assembly.</param>
		private void AddImage(string name, string resourceName, Assembly assembly)
		{
			this.images.AddFromResource(name, resourceName, assembly);
		}

		private void SaveStylesToXml(XmlWriter writer)
		{
			if (this.styles.Count > 0)
			{
				writer.WriteStartElement("Styles");

				foreach (var item in this.styles.Values)
				{
					// Each style is cast to the class that matches its StyleType. A StyleType not
					// listed here is not written.
					switch (item.StyleType)
					{
						case StyleType.ToolStrip:
							((ToolStripStyle)item).WriteToXml(writer);
							break;
						case StyleType.GridView:
							((GridViewStyle)item).WriteToXml(writer);
							break;
						case StyleType.TabControl:
							((TabControlStyle)item).WriteToXml(writer);
							break;
						case StyleType.TreeView:
							((TreeViewStyle)item).WriteToXml(writer);
							break;
						case StyleType.Menu:
							((MenuStyle)item).WriteToXml(writer);
							break;
						case StyleType.Control:
							((ControlStyle)item).WriteToXml(writer);
							break;
						case StyleType.Form:
							((FormStyle)item).WriteToXml(writer);
							break;
						case StyleType.Button:
							((ButtonStyle)item).WriteToXml(writer);
							break;
					}
				}

				writer.WriteEndElement();
			}
		}

		private void SaveImagesToXml(XmlWriter writer)
		{
			// Images loads the set first if no image was touched yet, so the saved file keeps it.
			if (this.Images.Count > 0)
			{
				writer.WriteStartElement("Images");

				foreach (var item in this.images.ImageNames)
				{
					writer.WriteElementString("Image", item);
				}

				writer.WriteEndElement();
			}
		}

		#endregion load
	}
}
