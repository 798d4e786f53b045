/*
 * Wraps an IndicatorType in a CalnoRixBase, storing it at construction and returning it from
 * OriginalIndicatorType.
 */
using JalriMex.FormObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    public partial class IndicatorTypeWrapper : CalnoRixBase
    {
        private IndicatorType indicatorType;

        public IndicatorTypeWrapper(IndicatorType indicatorType)
        { this.indicatorType = indicatorType; }
        /// <summary>
        /// 返回原始的IndicatorType
        /// </summary>
        public IndicatorType OriginalIndicatorType
        {
            get { return indicatorType; }
        }

        ///<summary>
        /// 对象类型
        ///</summary>
        public override CalnoRixType ObjectType
        {
            // Reports IndicatorType for every instance, whatever value was wrapped.
            get { return CalnoRixType.IndicatorType; }
        }
    }
}
