/*
 * Enumerates extension node kinds as named integer codes starting at zero.
 */
namespace JalriMex.FormObject_V2
{
    /// <summary>
    /// 扩展节点类型
    /// </summary>
    public enum UtilExt
    {
        /// <summary>
        /// Explicit values keep each code stable if members are reordered.
        /// </summary>
        Card = 0,
        Grid = 1,
        FormTitle = 2,
        Mixed = 3,
        ParentColumn = 4,
        GridColumn = 5,
        DateColumn = 6,
        CheckColumn = 7,
        DropComponent = 8,
        Store = 9,
        ContextMenu = 10,
        RenderListener = 11,
        Tab = 12,
        DropDownTrigger = 13,
    }
}
