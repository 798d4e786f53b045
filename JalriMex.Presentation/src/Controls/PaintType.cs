/*
 * Names the three states in which a control can be painted.
 */
namespace JalriMex.Presentation.Controls
{
    public enum PaintType
    {
        Normal,
        Selected,
        MouseOver
    }
}
