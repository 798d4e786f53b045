/*
 * Holds an IndicatorPermission behind CalnoRixBase; the field indicatorPerssion keeps it and
 * OriginalIndicatorPermission returns it.
 */
using JalriMex.FormObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// IndicatorPermission包装类
    /// </summary>
    public partial class IndicatorPermissionWrapper : JalriMex.ObjectBase.CalnoRixBase
    {
        public IndicatorPermissionWrapper(JalriMex.FormObject.IndicatorPermission indicatorPerssion)
        {
            this.indicatorPerssion = indicatorPerssion;
        }

        public JalriMex.FormObject.IndicatorPermission OriginalIndicatorPermission
        {
            get {
                return this.indicatorPerssion;
            }
        }

        /// <summary>
        /// Reports IndicatorPermission as a constant, whether or not the wrapped permission is
        /// null.
        /// </summary>
        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.IndicatorPermission; }
        }
    }
}
