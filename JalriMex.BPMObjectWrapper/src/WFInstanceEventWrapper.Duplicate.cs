/*
 * Adapts a WFInstanceEvent to CalnoRixBase: the constructor stores item, OriginalWFInstanceEvent
 * returns it, and ObjectType reports WFInstanceEvent.
 */
using JalriMex.BPMObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// WFInstanceEvent对象包装类
    /// </summary>
    public partial class WFInstanceEventWrapper : JalriMex.ObjectBase.CalnoRixBase
    {

        /// <summary>
        /// pItem is not validated, so a null event is kept and returned as null.
        /// </summary>
        public WFInstanceEventWrapper(JalriMex.BPMObject.WFInstanceEvent pItem)
        {
            item = pItem;
        }

        #region 公有属性

        public JalriMex.BPMObject.WFInstanceEvent OriginalWFInstanceEvent
        {
            get {

                return item;
            }
        }
        #endregion

        #region 公共方法

        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.WFInstanceEvent; }
        }


        #endregion
    }
}
