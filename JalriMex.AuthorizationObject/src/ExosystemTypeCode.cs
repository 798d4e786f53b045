/*
 * Four external system kinds fixed at 0 to 3, with no serialization attributes.
 */
namespace JalriMex.AuthorizationObject
{
    public enum ExosystemTypeCode
    {
        OA = 0,
        Domain = 1,
        CRECFIS = 2,
        WeiXin=3
    }
}
