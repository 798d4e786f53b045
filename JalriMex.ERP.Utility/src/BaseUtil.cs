/*
 * Gives every subclass one shared IniUtil, created once for the whole process.
 */
using System.Windows.Forms;
using JalriMex.Model;

namespace JalriMex.ERP.Utility
{
    public class BaseUtil
    {
        public BaseUtil()
        {
        }
        protected static IniUtil ini = new IniUtil(null);
    }


}
