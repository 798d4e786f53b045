/*
 * Keeps the INI file path given at construction in a private field.
 */
namespace JalriMex.Model
{
    /// <summary>
    /// INI配置文件（BaseUtil.ini）
    /// </summary>
    public class IniUtil
    {
        private string path;

        public IniUtil(string path)
        {
            this.path = path;
        }
    }
}
