/*
 * Loads theme images from files or embedded resources, copies each into a new Bitmap and sorts it
 * by exact pixel size into one of three stores, recording every name in load order. Lookups by
 * name go through ImageList keys for the two standard sizes and through a case-insensitive
 * dictionary for the rest. Dispose releases both image lists and every nonstandard bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace JalriMex.Presentation
{
    /// <summary>
    /// The images of a theme: 16x16 images go to <see cref="Pixel16ImageList"/>, 32x32 images to
    /// <see cref="Pixel32ImageList"/> and any other size to <see cref="NonstandardImages"/>, each
    /// under its name.
    /// </summary>
    internal sealed class Images : IDisposable
    {
        private List<string> imageNames;

        public Images()
        {
            this.imageNames = new List<string>();
            this.Pixel16ImageList = new ImageList();
            // 32-bit depth keeps each image's alpha channel.
            this.Pixel16ImageList.ColorDepth = ColorDepth.Depth32Bit;
            this.Pixel16ImageList.ImageSize = new Size(16, 16);
            this.Pixel32ImageList = new ImageList();
            this.Pixel32ImageList.ColorDepth = ColorDepth.Depth32Bit;
            this.Pixel32ImageList.ImageSize = new Size(32, 32);
            this.NonstandardImages = new Dictionary<string, Image>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Counts every Add call, so a name added twice is counted twice.
        /// </summary>
        public int Count
        {
            get { return this.imageNames.Count; }
        }

        public IEnumerable<string> ImageNames
        {
            get { return this.imageNames; }
        }

        public ImageList Pixel16ImageList { get; private set; }

        public ImageList Pixel32ImageList { get; private set; }

        public Dictionary<string, Image> NonstandardImages { get; private set; }

        /// <summary>
        /// Returns -1 when no 16x16 image has the name.
        /// </summary>
        public int GetPixel16ImageIndex(string name)
        {
            return this.Pixel16ImageList.Images.IndexOfKey(name);
        }

        public int GetPixel32ImageIndex(string name)
        {
            return this.Pixel32ImageList.Images.IndexOfKey(name);
        }

        public void AddFromFile(string name, string fileName)
        {
            // A copy is kept, so the file is not locked for the life of the theme.
            using (Image image = Image.FromFile(fileName))
            {
                this.Add(name, new Bitmap(image));
            }
        }

        public void AddFromResource(string name, string resourceName, Assembly assembly)
        {
            // GetManifestResourceStream returns null when the assembly has no resource of that
            // exact name.
            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            using (Image image = Image.FromStream(stream))
            {
                // The Bitmap copy is taken while the stream is still open; an image read from a
                // stream needs that stream for its whole life.
                this.Add(name, new Bitmap(image));
            }
        }

        private void Add(string name, Bitmap image)
        {
            // Only exact sizes count: a 16x24 image matches neither test and goes to
            // NonstandardImages.
            if (image.Width == 16 && image.Height == 16)
            {
                this.Pixel16ImageList.Images.Add(name, image);
            }
            else if (image.Width == 32 && image.Height == 32)
            {
                this.Pixel32ImageList.Images.Add(name, image);
            }
            else
            {
                // The indexer replaces any image already stored under that name, whereas the
                // ImageList branches add another entry.
                this.NonstandardImages[name] = image;
            }
            this.imageNames.Add(name);
        }

        public void Dispose()
        {
            this.Pixel16ImageList.Dispose();
            this.Pixel32ImageList.Dispose();
            foreach (Image image in this.NonstandardImages.Values)
            {
                image.Dispose();
            }
            // Clearing after disposal keeps the dictionary from handing out disposed images.
            this.NonstandardImages.Clear();
        }
    }
}
