/*
 * Wraps a CYUserMapping as a CalnoRixBase and returns it through OriginalUserMapping.
 */
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
namespace JalriMex.AuthorizationObjectWrapper
{
    /// <summary>
    /// 用户映射包装对象
    /// </summary>
    public partial class CYUserMappingWrapper : CalnoRixBase
    {
        private CYUserMapping userMapping;

        /// <summary>
        /// Stored as given, null included.
        /// </summary>
        public CYUserMappingWrapper(CYUserMapping pCYUserMapping)
        {
            this.userMapping = pCYUserMapping;
        }

        /// <summary>
        /// 返回原始的CYUserMapping
        /// </summary>
        public CYUserMapping OriginalUserMapping
        {
            get { return this.userMapping; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // One of three wrappers reporting CYUser, with CYUserWrapper and
            // CYExosystemUserWrapper, so cast by wrapper class, not by this code.
            get { return CalnoRixType.CYUser; }
        }
    }
}
