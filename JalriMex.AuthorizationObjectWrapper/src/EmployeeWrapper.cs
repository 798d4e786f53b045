/*
 * Wraps an Employee as a CalnoRixBase and returns it through OriginalEmployee.
 */
using JalriMex.ObjectBase;
using JalriMex.AuthorizationObject;
namespace JalriMex.AuthorizationObjectWrapper
{
    /// <summary>
    /// 人员包装对象
    /// </summary>
    public partial class EmployeeWrapper : CalnoRixBase
    {
        private Employee employee;

        public EmployeeWrapper(Employee pEmployee)
        {
            this.employee = pEmployee;
        }

        /// <summary>
        /// 返回原始的Employee
        /// </summary>
        public Employee OriginalEmployee
        {
            get { return this.employee; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // Shares CYEmployee with CYEmployeeWrapper, whose OriginalEmployee has a different
            // type, so the same property name does not mean the same class.
            get { return CalnoRixType.CYEmployee; }
        }
    }
}
