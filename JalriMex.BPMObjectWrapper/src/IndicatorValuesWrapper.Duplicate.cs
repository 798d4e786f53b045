/*
 * Wraps an IndicatorValues object behind CalnoRixBase: indicatorValue holds it,
 * OriginalIndicatorValues returns it, and ObjectType reports IndicatorValues.
 */
using JalriMex.FormObject;


namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// IndicatorValues对象包装类
    /// </summary>
    public partial class IndicatorValuesWrapper : JalriMex.ObjectBase.CalnoRixBase
    {

        public IndicatorValuesWrapper(JalriMex.FormObject.IndicatorValues indicatorValue)
        {
            this.indicatorValue = indicatorValue;
        }

        #region 公有属性

        public JalriMex.FormObject.IndicatorValues OriginalIndicatorValues
        {
            get {

                return indicatorValue;
            }
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// This differs from the Indicator kind that IndicatorWrapper reports, so a set of values
        /// and a single indicator can be told apart.
        /// </summary>
        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.IndicatorValues; }
        }


        #endregion
    }
}
