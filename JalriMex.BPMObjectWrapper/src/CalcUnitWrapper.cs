/*
 * Wraps a CalcUnit as a CalnoRixBase: the constructor records it, OriginalCalcUnit returns it, and
 * ObjectType reports CalcUnit.
 */
using JalriMex.FormObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 预算单位明细对象包装类
    /// </summary>
    public partial class CalcUnitWrapper : CalnoRixBase
    {
        private CalcUnit item;

        public CalcUnitWrapper(CalcUnit pItem)
            : base()
        {
            this.item = pItem;
        }

        ///<summary>
        ///原始的CalcUnit
        ///</summary>
        public CalcUnit OriginalCalcUnit
        {
            // The cast targets the field's own type and so changes nothing about the returned
            // value.
            get { return (CalcUnit)this.item; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.CalcUnit; }
        }
    }
}
