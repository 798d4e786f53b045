/*
 * Wraps an IndicatorValues in a CalnoRixBase; OriginalIndicatorValues returns what the constructor
 * stored, and ObjectType reports IndicatorValues.
 */
using JalriMex.FormObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
   public partial class IndicatorValuesWrapper: CalnoRixBase
    {
        private IndicatorValues indicatorValue;

        /// <summary>
        /// There is no null check, so a null argument is returned as null by the property.
        /// </summary>
        public IndicatorValuesWrapper(IndicatorValues indicatorValue)
        { this.indicatorValue = indicatorValue; }

        /// <summary>
        /// 返回原始的IndicatorValues
        /// </summary>
        public IndicatorValues OriginalIndicatorValues
        {
            get { return indicatorValue; }
        }

        ///<summary>
        /// 对象类型
        ///</summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.IndicatorValues; }
        }


    }
}
