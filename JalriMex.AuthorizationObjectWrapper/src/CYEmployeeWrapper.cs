/*
 * Wraps a CYEmployee as a CalnoRixBase and returns it through OriginalEmployee.
 */
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
namespace JalriMex.AuthorizationObjectWrapper
{
    /// <summary>
    /// 员工包装对象
    /// </summary>
    public partial class CYEmployeeWrapper : CalnoRixBase
    {
        private CYEmployee employee;

        public CYEmployeeWrapper(CYEmployee pCYEmployee)
        {
            this.employee = pCYEmployee;
        }

        /// <summary>
        /// 返回原始的CYEmployee
        /// </summary>
        public CYEmployee OriginalEmployee
        {
            get { return this.employee; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // EmployeeWrapper reports the same CYEmployee code while wrapping a different class,
            // Employee, so a cast based on ObjectType alone can fail.
            get { return CalnoRixType.CYEmployee; }
        }
    }
}
