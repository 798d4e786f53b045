/*
 * Contract for string settings read and written by key, with write-only connection string and
 * table name.
 */
using JalriMex.Shared;

namespace JalriMex.Shared.ConfigManage{
    public interface IDBConfig {
        string ConnectionString { set; }

        string ConfigTableName { set; }

        string this[string key] { get; set; }

        string GetValue(string key);

        void SetValue(string key, string value);
    }

}
