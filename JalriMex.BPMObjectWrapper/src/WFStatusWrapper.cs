/*
 * Wraps a WFStatus in a CalnoRixBase; OrginalWFStatus returns what the constructor stored, and
 * ObjectType reports WFStatus.
 */
using JalriMex.BPMObject;
using JalriMex.ObjectBase;

namespace JalriMex.BPMObjectWrapper
{
    public partial class WFStatusWrapper : CalnoRixBase
    {
        private WFStatus wfStatus;

        
        /// <summary>
        /// There is no null check, so a null status is stored and returned.
        /// </summary>
        public WFStatusWrapper(WFStatus wFStatus)
        { wfStatus = wFStatus; }

        public WFStatus OrginalWFStatus
        {
            get { return wfStatus; }
        }

        ///<summary>
        /// 对象类型
        ///</summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.WFStatus; }
        }
    }
}
