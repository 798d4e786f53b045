/*
 * Wraps a BudgeValueVer so it can be handled as a CalnoRixBase, storing it at construction and
 * exposing it again through OriginalBudgeValueVer.
 */
using JalriMex.FormObject;
using JalriMex.ObjectBase;

namespace JalriMex.BPMObjectWrapper
{
    public partial class BudgeValueVerWrapper : CalnoRixBase
    {
        private BudgeValueVer item;

        public BudgeValueVerWrapper(BudgeValueVer pItem)
            : base()
        {
            this.item = pItem;
        }

        ///<summary>
        ///原始的BudgeValueVer
        ///</summary>
        public BudgeValueVer OriginalBudgeValueVer
        {
            get { return (BudgeValueVer)this.item; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // The code is a constant for the class, so every instance reports BudgeValueVer
            // whatever the wrapped value holds.
            get { return CalnoRixType.BudgeValueVer; }
        }
    }
}
