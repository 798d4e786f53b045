/*
 * Adapts an IndicatorType to CalnoRixBase; the constructor stores it and OriginalIndicatorType
 * returns it.
 */
using JalriMex.FormObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// Indicator类型的包装类
    /// </summary>
    public partial class IndicatorTypeWrapper : JalriMex.ObjectBase.CalnoRixBase
    {
        /// <summary>
        /// Null is accepted, and the getter then returns null rather than failing.
        /// </summary>
        public IndicatorTypeWrapper(JalriMex.FormObject.IndicatorType indicatorType)
        {
            this.indicatorType = indicatorType;
        }

        public JalriMex.FormObject.IndicatorType OriginalIndicatorType
        {
            get
            {
                return this.indicatorType;
            }
        }

        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get
            {
                return JalriMex.ObjectBase.CalnoRixType.IndicatorType;
            }
        }
    }
}
