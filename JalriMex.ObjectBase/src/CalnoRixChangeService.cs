/*
 * Raises the component-change events for cached objects: each On method checks that its event has
 * a handler, then invokes it with this service as sender and freshly built event arguments.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace JalriMex.ObjectBase
{
    /// <summary>
    /// 对象变更通知服务：把缓存中对象的增加、修改、删除通知给订阅者
    /// </summary>
    public class CalnoRixChangeService : ICalnoRixChangeService
    {
        public event ComponentEventHandler ComponentAdded;
        public event ComponentEventHandler ComponentAdding;
        public event ComponentChangedEventHandler ComponentChanged;
        public event ComponentChangingEventHandler ComponentChanging;
        public event ComponentEventHandler ComponentRemoved;
        public event ComponentEventHandler ComponentRemoving;
        public event ComponentRenameEventHandler ComponentRename;

        /// <summary>
        /// ComponentAdded and ComponentRemoved carry only the component, with no member or values.
        /// </summary>
        public void OnComponentAdded(IComponent component)
        {
            if (ComponentAdded != null)
            {
                ComponentAdded(this, new ComponentEventArgs(component));
            }
        }

        public void OnComponentRemoved(IComponent component)
        {
            if (ComponentRemoved != null)
            {
                ComponentRemoved(this, new ComponentEventArgs(component));
            }
        }

        public void OnComponentChanged(object component, MemberDescriptor member, object oldValue, object newValue)
        {
            if (ComponentChanged != null)
            {
                // The four arguments pass through unchanged; component may be any object, not only
                // a CalnoRixBase.
                ComponentChanged(this, new ComponentChangedEventArgs(component, member, oldValue, newValue));
            }
        }

        public void OnComponentChanging(object component, MemberDescriptor member)
        {
            if (ComponentChanging != null)
            {
                ComponentChanging(this, new ComponentChangingEventArgs(component, member));
            }
        }

        /// <summary>
        /// Raises ComponentChanged once per component in enumeration order, always with null as the
        /// old value, so handlers cannot compare against a prior state; an empty sequence raises
        /// nothing.
        /// </summary>
        public void OnComponentsChanged(IEnumerable<CalnoRixBase> components, MemberDescriptor member, object newValue)
        {
            foreach (CalnoRixBase component in components)
            {
                OnComponentChanged(component, member, null, newValue);
            }
        }
    }
}
