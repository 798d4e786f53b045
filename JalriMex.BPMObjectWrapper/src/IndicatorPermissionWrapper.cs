/*
 * Lets an IndicatorPermission be handled as a CalnoRixBase: the value is stored by the
 * constructor, returned by OriginalIndicatorPermission, and labelled IndicatorPermission by
 * ObjectType.
 */
using JalriMex.FormObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    public partial class IndicatorPermissionWrapper: CalnoRixBase
    {
        private IndicatorPermission indicatorPerssion;

        /// <summary>
        /// The parameter has the field's name, so the this. qualifier is required for the
        /// assignment to reach the field.
        /// </summary>
        public IndicatorPermissionWrapper(IndicatorPermission indicatorPerssion)
        { this.indicatorPerssion = indicatorPerssion; }
        /// <summary>
        /// 返回原始的IndicatorPermission
        /// </summary>
        public IndicatorPermission OriginalIndicatorPermission
        {
            get { return indicatorPerssion; }
        }

        ///<summary>
        /// 对象类型
        ///</summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.IndicatorPermission; }
        }
    }
}
