/*
 * Wraps a PagingClass as a CalnoRixBase and returns it through OriginalPagingClass.
 */
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
namespace JalriMex.AuthorizationObjectWrapper
{
    /// <summary>
    /// 分页信息包装对象
    /// </summary>
    public partial class PagingClassWrapper : CalnoRixBase
    {
        private PagingClass pagingClass;

        /// <summary>
        /// The argument is stored as given, null included.
        /// </summary>
        public PagingClassWrapper(PagingClass pPagingClass)
        {
            this.pagingClass = pPagingClass;
        }

        /// <summary>
        /// 返回原始的PagingClass
        /// </summary>
        public PagingClass OriginalPagingClass
        {
            get { return this.pagingClass; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // The only wrapper in this set that reports None rather than a specific code.
            get { return CalnoRixType.None; }
        }
    }
}
