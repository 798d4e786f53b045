using System.Runtime.Serialization;

namespace JalriMex.Service.Utility
{
    /// <summary>
    /// 数据库操作出错时服务返回的错误
    /// </summary>
    [DataContract]
    public class CYSqlFault
    {
    }

    /// <summary>
    /// 用户无效时服务返回的错误
    /// </summary>
    [DataContract]
    public class CYInvalidUserFault
    {
    }
}
