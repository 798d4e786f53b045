/*
 * Describes a grouped row by its shared value and item count.
 */
namespace JalriMex.Presentation.Controls
{
    internal interface IGroupRow
    {
        object Value { get; }
        int Count { get; }
    }
}
