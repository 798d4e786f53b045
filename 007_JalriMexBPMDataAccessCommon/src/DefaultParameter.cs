using System.Data;
using System.Data.SqlClient;

namespace JalriMex.BPM.DataAccess.Common
{
    /// <summary>
    /// 默认参数类型
    /// </summary>
    public class DefaultParameter : ParameterBase
    {
        /// <summary>
        /// The value argument is always passed to SqlParameter as a string.
        /// </summary>
        public override IDataParameter ConvertParameter(string name,string value, Direction direction)
        {
            IDataParameter parameter = new SqlParameter(name, value);
            parameter.Direction = ParameterBase.ConvertDirection(direction);
            return parameter;
        }
    }
}
