/*
 * Service call results serialized as data contracts: success starts true in the constructor, and
 * the KnownType attribute lets a CYResponse<decimal> travel where CYResponse is declared.
 */
using System.Runtime.Serialization;

namespace JalriMex.ObjectBase
{
    /// <summary>
    /// 服务调用的返回结果：新建的对象表示成功
    /// </summary>
    [DataContract]
    [KnownType(typeof(CYResponse<decimal>))]
    public class CYResponse
    {
        public CYResponse()
        {
            success = true;
        }

        [DataMember]
        public bool success { get; set; }

        [DataMember]
        public string msg { get; set; }
    }

    /// <summary>
    /// 带数据的返回结果
    /// </summary>
    [DataContract]
    public class CYResponse<T> : CYResponse
    {
        [DataMember]
        public T Data { get; set; }
    }
}
