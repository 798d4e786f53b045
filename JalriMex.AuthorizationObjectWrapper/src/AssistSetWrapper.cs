/*
 * Wraps an AssistSet as a CalnoRixBase and returns it unchanged through OriginalAssistSet.
 */
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
namespace JalriMex.AuthorizationObjectWrapper
{
    /// <summary>
    /// 辅助核算对照包装对象
    /// </summary>
    public partial class AssistSetWrapper : CalnoRixBase
    {
        private AssistSet assistSet;

        /// <summary>
        /// The argument is stored as given; null is not rejected.
        /// </summary>
        public AssistSetWrapper(AssistSet pAssistSet)
        {
            this.assistSet = pAssistSet;
        }

        /// <summary>
        /// 返回原始的AssistSet
        /// </summary>
        public AssistSet OriginalAssistSet
        {
            get { return this.assistSet; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // AssistSet is reported by this wrapper alone among these wrappers, so the code maps
            // back to one class.
            get { return CalnoRixType.AssistSet; }
        }
    }
}
