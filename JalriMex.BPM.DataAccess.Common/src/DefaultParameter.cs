using System.Data;

namespace JalriMex.BPM.DataAccess.Common
{
    /// <summary>
    /// 默认参数类型
    /// </summary>
    public class DefaultParameter : ParameterBase
    {
        /// <summary>
        /// The value argument is always passed to the provider's parameter as a string.
        /// </summary>
        public override IDataParameter ConvertParameter(string name,string value, Direction direction)
        {
            IDataParameter parameter = Command.Factory.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value;
            parameter.Direction = ParameterBase.ConvertDirection(direction);
            return parameter;
        }
    }
}
