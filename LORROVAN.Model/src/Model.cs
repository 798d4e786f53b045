/*
 * Data contract whose one property, demo, lacks DataMember and so stays outside the contract.
 */
using System.Xml.Serialization;
using System.Transactions;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    [DataContract]
    public class Model
    {
        public string demo
        { get; set; }


    }

}
