/*
 * Gives cached wrappers a component identity: two objects are equal when their ObjectType and ID
 * match, and the hash mixes both.
 */
using System;
using System.ComponentModel;

namespace JalriMex.ObjectBase
{
    /// <summary>
    /// 客户端包装对象的基类：缓存容器以组件方式保存它们，并按对象类型与ID区分
    /// </summary>
    public abstract class CalnoRixBase : IComponent
    {
        protected CalnoRixBase()
        {
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public abstract CalnoRixType ObjectType { get; }

        /// <summary>
        /// 缓存键：同一类型的对象放在同一个缓存容器中
        /// </summary>
        public virtual long CacheKey
        {
            get { return (long)ObjectType; }
        }

        /// <summary>
        /// 对象标识，未另行指定时每个包装对象各不相同
        /// </summary>
        public virtual long ID
        {
            // Object's own instance-based hash, so two wrappers of the same record are unequal
            // unless a subclass overrides ID.
            get { return base.GetHashCode(); }
        }

        public ISite Site { get; set; }

        public event EventHandler Disposed;

        public void Dispose()
        {
            // Site is cleared before Disposed is raised, so handlers see the object already
            // detached from its site.
            Site = null;
            if (Disposed != null)
            {
                Disposed(this, EventArgs.Empty);
            }
        }

        public override bool Equals(object obj)
        {
            CalnoRixBase other = obj as CalnoRixBase;
            return other != null && other.ObjectType == ObjectType && other.ID == ID;
        }

        public override int GetHashCode()
        {
            // Example: type 3 with ID 5 gives (3 << 32) ^ 5 = 12884901893 before the long is
            // hashed.
            return (((long)ObjectType << 32) ^ ID).GetHashCode();
        }
    }
}
