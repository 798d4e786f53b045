/*
 * Wraps an OAServer as a CalnoRixBase and returns it through OrginalItem.
 */
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
namespace JalriMex.AuthorizationObjectWrapper
{
    /// <summary>
    /// OA服务器包装对象
    /// </summary>
    public partial class OAServerWrapper : CalnoRixBase
    {
        private OAServer oaServer;

        /// <summary>
        /// No null check on the argument; it is stored as given.
        /// </summary>
        public OAServerWrapper(OAServer pOAServer)
        {
            this.oaServer = pOAServer;
        }

        /// <summary>
        /// 返回原始的OAServer
        /// </summary>
        public OAServer OrginalItem
        {
            get { return this.oaServer; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // Reports CYOAConfigurationService, a code no other wrapper in this set uses.
            get { return CalnoRixType.CYOAConfigurationService; }
        }
    }
}
