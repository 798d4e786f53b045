/*
 * Lets the channelPools configuration section list its pools as add elements directly inside the
 * section, keyed by each element's Key.
 */
using System.Configuration;

namespace JalriMex.Service.Utility
{
    /// <summary>
    /// 通道池配置节，每个&lt;add&gt;是一个ChannelPoolSettings
    /// </summary>
    public class ChannelPoolSection : ConfigurationSection
    {
        public const string SectionName = "channelPools";

        /// <summary>
        /// The empty name with IsDefaultCollection places the add elements straight under the
        /// section, with no wrapper element.
        /// </summary>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public ChannelPoolSettingsCollection Pools
        {
            get { return (ChannelPoolSettingsCollection)base[""]; }
        }
    }

    public class ChannelPoolSettingsCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// This hides the base indexer. BaseGet returns null for an unknown name, and
        /// ChannelPoolWrapper.GetPool treats that null as a missing pool.
        /// </summary>
        public new ChannelPoolSettings this[string name]
        {
            get { return (ChannelPoolSettings)BaseGet(name); }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new ChannelPoolSettings();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // Entries are keyed by ChannelPoolSettings.Key, and this key is the name that
            // ChannelPoolWrapper looks up.
            return ((ChannelPoolSettings)element).Key;
        }
    }
}
