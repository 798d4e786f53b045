/*
 * Keeps an Indicator behind CalnoRixBase, returns it through OriginalIndicator, and reports the
 * Indicator kind.
 */
using JalriMex.FormObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// Indicator的包装类
    /// </summary>
    public partial class IndicatorWrapper : JalriMex.ObjectBase.CalnoRixBase
    {
        /// <summary>
        /// There is no null check, so a null indicator is stored and returned as is.
        /// </summary>
        public IndicatorWrapper(JalriMex.FormObject.Indicator indicator)
        {
            this.indicator = indicator;
        }

        public JalriMex.FormObject.Indicator OriginalIndicator
        {
            get
            {
                return this.indicator;
            }
        }

        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.Indicator; }
        }
    }
}
