using System.Linq;
using System.Configuration;

namespace JalriMex.Shared.ConfigManage{
    /// <summary>
    /// Supplies the file map used to open a configuration; a new map is built on each call.
    /// </summary>
    public delegate ExeConfigurationFileMap ConfigMapCreator();

    /// <summary>
    /// Selects which configuration level a setting is read from.
    /// </summary>
    public enum ConfigLevel {
        User,
        Machine
    }

    /// <summary>
    /// Chooses which local database connection string is read or written.
    /// </summary>
    public enum LocalDBType {
        AFS,
        Tracking
    }

    /// <summary>
    /// Config Updater
    /// </summary>
    /// <param name="configFile">The config file is being updated.</param>
    /// <param name="fromVersion">The application is run from which version.</param>
    /// <param name="toVersion">The application is run in which version.</param>
    /// <retuns>If it is true, then the original config is replaced with the updated.</retuns>
    public delegate bool ConfigUpdater(string configFile, string fromVersion, string toVersion);
}
