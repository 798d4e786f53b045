/*
 * Defines a configuration element that describes one channel pool. It holds a key name, the name
 * of the endpoint configuration it uses, and a channel cap that defaults to 10. The three
 * properties are built once in the static constructor and exposed through the Properties override.
 * The typed accessors read and write the base element's indexer through those same shared
 * ConfigurationProperty objects.
 */
using System.Configuration;

namespace JalriMex.Service.Utility
{
    public class ChannelPoolSettings : System.Configuration.ConfigurationElement
    {
        private static System.Configuration.ConfigurationPropertyCollection properties;
        private static readonly System.Configuration.ConfigurationProperty propName;
        private static readonly System.Configuration.ConfigurationProperty propEndpointConfiuration;
        private static readonly System.Configuration.ConfigurationProperty propMaxChannels;
        /// <summary>
        /// Runs once per AppDomain before first use. The collection must be filled here because
        /// Properties hands this same static instance to every element.
        /// </summary>
        static ChannelPoolSettings()
        {
            ChannelPoolSettings.properties = new System.Configuration.ConfigurationPropertyCollection();
            // Marked as the key property; when the attribute is absent it reads as the empty
            // string.
            ChannelPoolSettings.propName = new System.Configuration.ConfigurationProperty("name", typeof(string), "", System.Configuration.ConfigurationPropertyOptions.IsKey);
            // Required: loading an element that omits endpointConfiguration fails with a
            // configuration error instead of falling back to the empty default.
            ChannelPoolSettings.propEndpointConfiuration = new System.Configuration.ConfigurationProperty("endpointConfiguration", typeof(string), "", System.Configuration.ConfigurationPropertyOptions.IsRequired);
            // Optional; an element without maxChannels reads as 10.
            ChannelPoolSettings.propMaxChannels = new System.Configuration.ConfigurationProperty("maxChannels", typeof(int), 10, System.Configuration.ConfigurationPropertyOptions.None);
            ChannelPoolSettings.properties.Add(ChannelPoolSettings.propName);
            ChannelPoolSettings.properties.Add(ChannelPoolSettings.propEndpointConfiuration);
            ChannelPoolSettings.properties.Add(ChannelPoolSettings.propMaxChannels);
        }       

        [System.Configuration.ConfigurationPropertyAttribute("name", Options = System.Configuration.ConfigurationPropertyOptions.IsKey, DefaultValue = "")]
        public string Name
        {
            get
            {
                return ((string)(base[ChannelPoolSettings.propName]));
            }
            set
            {
                base[ChannelPoolSettings.propName] = value;
            }
        }

        [System.Configuration.ConfigurationPropertyAttribute("endpointConfiguration", Options = System.Configuration.ConfigurationPropertyOptions.IsRequired, DefaultValue = "")]
        public string EndpointConfiguration
        {
            get
            {
                return ((string)(base[ChannelPoolSettings.propEndpointConfiuration]));
            }
            set
            {
                base[ChannelPoolSettings.propEndpointConfiuration] = value;
            }
        }

        [System.Configuration.ConfigurationPropertyAttribute("maxChannels", Options = System.Configuration.ConfigurationPropertyOptions.None, DefaultValue = 10)]
        public int MaxChannels
        {
            get
            {
                return ((int)(base[ChannelPoolSettings.propMaxChannels]));
            }
            set
            {
                base[ChannelPoolSettings.propMaxChannels] = value;
            }
        }

        /// <summary>
        /// Returns Name unchanged, matching the IsKey option on the name property.
        /// </summary>
        internal string Key
        {
            get
            {
                return this.Name;
            }
        }

        /// <summary>
        /// Returns the static collection built in the static constructor, which the base indexer
        /// uses to resolve the three properties.
        /// </summary>
        protected override System.Configuration.ConfigurationPropertyCollection Properties
        {
            get
            {
                return ChannelPoolSettings.properties;
            }
        }       
    }
}
