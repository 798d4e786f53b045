/*
 * Data for one menu item: a display name, a code and a bitmap image.
 */
using System.Drawing;

namespace JalriMex.ERP.Model
{
    /// <summary>
    /// 菜单项
    /// </summary>
    public class MenuEntity
    {
        public string Name { get; set; }

        public string Code { get; set; }

        public Bitmap Image { get; set; }
    }
}
