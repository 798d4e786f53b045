/*
 * Extends IComponentChangeService with public methods that raise added, removed and batch-changed
 * notifications, as CalnoRixChangeService implements them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace JalriMex.ObjectBase
{
    /// <summary>
    /// 对象变更通知服务
    /// </summary>
    public interface ICalnoRixChangeService : IComponentChangeService
    {
        void OnComponentAdded(IComponent component);
        void OnComponentRemoved(IComponent component);
        void OnComponentsChanged(IEnumerable<CalnoRixBase> components, MemberDescriptor member, object newValue);
    }
}
