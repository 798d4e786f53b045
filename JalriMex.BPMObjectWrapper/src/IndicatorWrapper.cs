/*
 * Wraps an Indicator as a CalnoRixBase object, keeping the given instance by reference and
 * reporting the Indicator type code.
 */
using JalriMex.FormObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// Indicator的包装类
    /// </summary>
    public partial class IndicatorWrapper : CalnoRixBase
    {
        private Indicator indicator;

        /// <summary>
        /// No copy or null check is made, so OriginalIndicator returns this same instance.
        /// </summary>
        public IndicatorWrapper(Indicator indicator)
        { this.indicator = indicator; }

        /// <summary>
        /// 返回原始的Indicator
        /// </summary>
        public Indicator OriginalIndicator
        {
            get { return indicator; }
        }

        ///<summary>
        /// 对象类型
        ///</summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.Indicator; }
        }
    }
}
