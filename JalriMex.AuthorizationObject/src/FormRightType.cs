/*
 * Values 0, 1 and 4 equal RightType's same-named members; 2 is absent.
 */
namespace JalriMex.AuthorizationObject
{
    public enum FormRightType
    {
        只读 = 0,
        读写 = 1,
        隐藏 = 4
    }
}
