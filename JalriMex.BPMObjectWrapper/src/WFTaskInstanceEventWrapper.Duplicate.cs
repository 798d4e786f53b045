/*
 * Adapts a WFTaskInstanceEvent to CalnoRixBase; the constructor stores it and
 * OriginalWFTaskInstanceEvent returns it.
 */
using JalriMex.BPMObject;


namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// WFTaskInstanceEvent对象包装类
    /// </summary>
    public partial class WFTaskInstanceEventWrapper : JalriMex.ObjectBase.CalnoRixBase
    {

        public WFTaskInstanceEventWrapper(JalriMex.BPMObject.WFTaskInstanceEvent pItem)
        {
            item = pItem;
        }

        #region 公有属性

        public JalriMex.BPMObject.WFTaskInstanceEvent OriginalWFTaskInstanceEvent
        {
            get {

                return item;
            }
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// Reports WFTaskInstanceEvent, which is separate from the WFInstanceEvent kind, so these
        /// two event wrappers can be told apart by their type.
        /// </summary>
        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.WFTaskInstanceEvent; }
        }


        #endregion
    }
}
