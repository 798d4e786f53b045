/*
 * Wraps a UserBisType in a CalnoRixBase; the constructor stores it and OriginalUserBusinessType
 * returns it.
 */
using JalriMex.ObjectBase;
using JalriMex.BPMObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 用户业务类型对象的包装类
    /// </summary>
    public partial class UserBisTypeWrapper : CalnoRixBase
    {
        private UserBisType userBisType;

        public UserBisTypeWrapper(UserBisType userBisType)
        {
            this.userBisType = userBisType;
        }

        /// <summary>
        /// 返回原始的UserBisType数据
        /// </summary>
        public UserBisType OriginalUserBusinessType
        {
            get
            {
                return this.userBisType;
            }
        }


        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // The reported code is UserBusinessType, not a member named UserBisType, so checks on
            // ObjectType must use UserBusinessType.
            get { return CalnoRixType.UserBusinessType; }
        }
    }
}
