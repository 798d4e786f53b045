/*
 * Right change actions: none, add or delete, fixed at 0, 1 and 2.
 */
namespace JalriMex.AuthorizationObject
{
    public enum RightActionType
    {
        None=0,
        AddRight=1,
        DeleteRight=2
    }
}
