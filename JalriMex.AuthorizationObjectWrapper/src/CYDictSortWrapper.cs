/*
 * Wraps a CYDictSort as a CalnoRixBase and returns it through OriginalCYDictSort.
 */
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
namespace JalriMex.AuthorizationObjectWrapper
{
    /// <summary>
    /// 字典类别包装对象
    /// </summary>
    public partial class CYDictSortWrapper : CalnoRixBase
    {
        private CYDictSort dictSort;

        /// <summary>
        /// No null check is made on the argument.
        /// </summary>
        public CYDictSortWrapper(CYDictSort pCYDictSort)
        {
            this.dictSort = pCYDictSort;
        }

        /// <summary>
        /// 返回原始的CYDictSort
        /// </summary>
        public CYDictSort OriginalCYDictSort
        {
            get { return this.dictSort; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // Reports ResourceTypeEntity, while CYDictItemWrapper uses A2DictItem, so the two
            // dictionary wrappers carry different codes.
            get { return CalnoRixType.ResourceTypeEntity; }
        }
    }
}
