/*
 * Four members valued 2, 8, 16 and 32, each a distinct single bit.
 */
namespace JalriMex.AuthorizationObject
{
    public enum RightTypeToChinese
    {
        办理 = 2,
        接件 = 8,
        分配 = 16,
        管理 = 32
    }
}
