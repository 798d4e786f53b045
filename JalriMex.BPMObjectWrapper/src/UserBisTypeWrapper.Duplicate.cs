/*
 * Adapts a UserBisType to CalnoRixBase; its getter is named OriginalUserBusinessType, while the
 * reported kind keeps the UserBisType name.
 */
using JalriMex.BPMObject;


namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// UserBisType对象包装类
    /// </summary>
    public partial class UserBisTypeWrapper : JalriMex.ObjectBase.CalnoRixBase
    {

        /// <summary>
        /// Null is stored as passed and returned by the getter.
        /// </summary>
        public UserBisTypeWrapper(JalriMex.BPMObject.UserBisType userBisType)
        {
            this.userBisType = userBisType;
        }

        public JalriMex.BPMObject.UserBisType OriginalUserBusinessType
        {
            get {
                return this.userBisType;
            }
        }

        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.UserBisType; }
        }
    }
}
