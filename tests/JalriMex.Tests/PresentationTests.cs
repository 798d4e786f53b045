/*
 * Checks the presentation layer's theming, drawing and grid grouping. Themes come from three
 * sources: the theme embedded in the library, a folder of files picked by name through
 * ChangeTheme, and a single file written by SaveThemeToFile and read back by LoadThemeFromFile.
 * The static constructor registers a ThemeService with PresentationServiceContainer before the
 * first test of the class runs. Each test still builds its own ThemeService or Theme to check.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JalriMex.Presentation;
using JalriMex.Presentation.Controls;
using JalriMex.Presentation.Styles;
using Xunit;

namespace JalriMex.Tests
{
    public class PresentationTests
    {
        /// <summary>
        /// Icon names that the embedded theme must hold as 16-pixel images; the save test also
        /// looks for the first one in the saved file.
        /// </summary>
        static readonly string[] TagIcons = { "Tag_Checked.png", "Tag_UnChecked.png", "Tag_HalfChecked.png" };

        static PresentationTests()
        {
            PresentationServiceContainer.AddService(new ThemeService());
        }

        [Fact]
        public void EmbeddedThemeGivesItsNestedStylesAndEveryIcon()
        {
            Theme theme = new ThemeService().RuntimeTheme;

            Assert.All(TagIcons, name => Assert.Equal(new Size(16, 16), theme.GetPixel16Image(name).Size));
            // Styles are fetched by type and name, and their nested parts (selection, column
            // colour suite, corners) must come through filled in.
            GridViewStyle grid = theme.GetStyle<GridViewStyle>("GridView");
            Assert.Equal(ColorTranslator.FromHtml("#C6DCF5"), grid.SelectionStyle.StyleColor.BackgroundColor);
            Assert.Equal(ColorTranslator.FromHtml("#4A6B94"), grid.ColumnStyle.ColorSuite.CheckedColor.ArrowColor.Color);
            Assert.Equal(CornerParts.Left | CornerParts.Right, theme.GetStyle<ButtonStyle>("Button").CornerStyle.CornerParts);
            Assert.Equal(Color.Black, theme.GetStyle<MenuStyle>("ContextMenuStrip").MenuItemStyle.TextColor);
        }

        [Fact]
        public void ChangeThemeReadsAnUnindentedThemeAndEveryImageFromItsFolder()
        {
            // A fresh random name keeps this theme folder from clashing with any existing theme or
            // an earlier run.
            string name = "T" + Guid.NewGuid().ToString("N");
            // ChangeTheme gets only the name, so the folder is placed in a "Theme" directory
            // beside the assembly that holds Theme.
            string folder = Path.Combine(Path.GetDirectoryName(typeof(Theme).Assembly.Location), "Theme", name);
            Directory.CreateDirectory(Path.Combine(folder, "Icons"));
            try
            {
                // The three sizes (16×16, 32×32 and 20×10) go to the 16-pixel list, the 32-pixel
                // list and the nonstandard images, which the asserts below check one by one.
                new Bitmap(16, 16).Save(Path.Combine(folder, "Icons", "a.png"), ImageFormat.Png);
                new Bitmap(32, 32).Save(Path.Combine(folder, "Icons", "b.png"), ImageFormat.Png);
                new Bitmap(20, 10).Save(Path.Combine(folder, "Icons", "c.png"), ImageFormat.Png);
                // The config is written on a single unindented line, and button B has no child
                // elements.
                File.WriteAllText(Path.Combine(folder, "Theme.config"),
                    "<Theme><Styles><Button Name=\"A\"><CornerStyle CornerRadius=\"2\"/></Button><Button Name=\"B\"/></Styles>" +
                    "<Images><Image>a.png</Image><Image>b.png</Image><Image>c.png</Image></Images></Theme>");
                ThemeService service = new ThemeService();
                int changed = 0;
                // Counts ThemeChanged raises; one ChangeTheme call must raise it exactly once.
                service.ThemeChanged += () => changed++;

                service.ChangeTheme(name);

                Theme theme = service.RuntimeTheme;
                Assert.Equal(1, changed);
                Assert.Equal(2, theme.GetStyle<ButtonStyle>("A").CornerStyle.CornerRadius);
                Assert.Equal("B", theme.GetStyle<ButtonStyle>("B").Name);
                Assert.Equal(0, theme.GetPixel16ImageIndex("a.png"));
                Assert.Equal(0, theme.GetPixel32ImageIndex("b.png"));
                Assert.Equal(new Size(20, 10), theme.GetNonstandardImage("c.png").Size);
                service.Dispose();
            }
            finally
            {
                // Runs even when an assert fails, so the generated theme folder never stays
                // behind.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SavedThemeLoadsBackTheSameStyles()
        {
            Theme theme = new ThemeService().RuntimeTheme;
            string file = Path.GetTempFileName();
            try
            {
                theme.SaveThemeToFile(file);
                Theme loaded = new Theme("saved").LoadThemeFromFile(file);

                // Styles are compared with Assert.Equal, so the round trip depends on the style
                // types' own equality.
                Assert.Equal(theme.Styles.Length, loaded.Styles.Length);
                Assert.Equal(theme.GetStyle<GridViewStyle>("GridView"), loaded.GetStyle<GridViewStyle>("GridView"));
                Assert.Equal(theme.GetStyle<ButtonStyle>("Button"), loaded.GetStyle<ButtonStyle>("Button"));
                // The images are saved though none was touched before.
                Assert.Contains("<Image>" + TagIcons[0] + "</Image>", File.ReadAllText(file));

                // A theme without an Images section has no images.
                File.WriteAllText(file, "<Theme><Styles><Button Name=\"A\"/></Styles></Theme>");
                // The Images section is missing here, so looking up a tag icon gives null instead
                // of throwing.
                Assert.Null(new Theme("plain").LoadThemeFromFile(file).GetPixel16Image(TagIcons[0]));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void StyledRectangleIsFilledBorderedAndRoundedOnlyAtTheNamedCorners()
        {
            using (Bitmap bitmap = new Bitmap(20, 10))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                StyleColor color = new StyleColor { BackgroundColor = Color.Red, BandColor = new BandColor { OuterBorderColor = Color.Blue } };

                // Radius 4 rounds only the two left corners, while the right corners stay square.
                GraphicsUtils.RenderStyledRectangle(g, new Rectangle(0, 0, 20, 10), color,
                    new CornerStyle { CornerRadius = 4, CornerParts = CornerParts.Left });

                // Traced on the 20×10 bitmap: the centre (10,5) is fill, the top edge (10,0) is
                // border, and the square bottom-right corner (19,9) is border. The rounded
                // top-left corner (0,0) stays the white background.
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(10, 5).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(10, 0).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(19, 9).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
            }
        }

        [Fact]
        public void GroupByPutsAGroupRowBeforeTheRowsOfEachValue()
        {
            DataTable table = new DataTable();
            table.Columns.Add("City");
            table.Columns.Add("Name");
            table.Rows.Add("Beijing", "A");
            table.Rows.Add("Xian", "B");
            table.Rows.Add("Beijing", "C");
            using (SageGridView grid = new SageGridView())
            {
                // The grid sits on no form, so it gets a BindingContext of its own to bind to the
                // data.
                grid.BindingContext = new BindingContext();

                grid.GroupBy(new BindingSource(table, null), "City");
                // Row D is added after grouping and must still show up under Xian, so the grid has
                // to follow changes in the source.
                table.Rows.Add("Xian", "D");

                var rows = Enumerable.Range(0, grid.Rows.Count)
                    .Select(i => grid.IsGroupRow(i) ? "group" : (string)grid.Rows[i].Cells["Name"].Value);
                // Groups follow the order in which each value first appears: Beijing (A, C), then
                // Xian (B, D).
                Assert.Equal(new[] { "group", "A", "C", "group", "B", "D" }, rows);
            }
        }
    }
}
