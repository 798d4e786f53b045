/*
 * Explicit numbers keep integer casts to and from these choices stable.
 */
namespace JalriMex.Presentation.Controls
{
    public enum TimeGranularity
    {
        Custom = 0,
        Daily=1,
        Weekly=2,
        Monthly=3,
        Summary=4
    }
}
