/*
 * Wraps a DictItemEx as a CalnoRixBase and returns it through OriginalDictItemEx.
 */
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
namespace JalriMex.AuthorizationObjectWrapper
{
    /// <summary>
    /// 资源字典项目包装对象
    /// </summary>
    public partial class DictItemExWrapper : CalnoRixBase
    {
        private DictItemEx dictItem;

        /// <summary>
        /// No null check on the argument.
        /// </summary>
        public DictItemExWrapper(DictItemEx pDictItemEx)
        {
            this.dictItem = pDictItemEx;
        }

        /// <summary>
        /// 返回原始的DictItemEx
        /// </summary>
        public DictItemEx OriginalDictItemEx
        {
            get { return this.dictItem; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // The only wrapper reporting CYResource; CYDictItemWrapper, which holds a dictionary
            // item too, reports A2DictItem instead.
            get { return CalnoRixType.CYResource; }
        }
    }
}
