using System.Xml;

namespace JalriMex.Shared.ConfigManage{
    /// <summary>
    /// Config File
    /// </summary>
    public interface IFileConfig {

        string this[string key] { get; set; }

        /// <summary>
        /// Reads the configuration from its file.
        /// </summary>
        void Load();

        T GetUserConfig<T>() where T : class;

        T GetConfig<T>(ConfigLevel level) where T : class;

        string GetDBConnectionString(LocalDBType dbType);

        /// <summary>
        /// Connection parts are passed separately, and the target database is picked by dbType.
        /// </summary>
        void SetDBConnectionString(string dataSource, string initialCatalog, string user, string pwd, LocalDBType dbType);

        /// <summary>
        /// Save the config.
        /// </summary>
        /// <param name="force">If force is true then the config will be saved always, even if the config does not changed.</param>
        void Save(bool force);

        /// <summary>
        /// Three lookups: the loaded config, a supplied XML document, or a file read from a path.
        /// </summary>
        string GetAppSetting(string keyname);

        string GetAppSetting(XmlDocument doc, string key);

        string GetAppSetting(string configFilePath, string key);


        /// <summary>
        /// The change is written out only when Save is called.
        /// </summary>
        void SetAppSetting(string keyname,string value);
    }
}
