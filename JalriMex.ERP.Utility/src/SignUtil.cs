/*
 * Builds an MD5 signature for request parameters with a shared secret. Pairs are ordered by key
 * with the default string comparer, and those with an empty key or value are dropped. The rest are
 * joined as key=value with &, then &key= and the secret are appended before the UTF-8 bytes are
 * hashed.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace JalriMex.ERP.Utility
{
    public class SignUtil
    {
        /// <summary>
        /// 生成签名
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="secret"></param>
        /// <returns></returns>
        public static string SignRequest(IDictionary<string, string> parameters, string secret)
        {
            // 第一步：把字典按Key的字母顺序排序
            IEnumerator<KeyValuePair<string, string>> dem = new SortedDictionary<string, string>(parameters).GetEnumerator();

            StringBuilder query = new StringBuilder();

            while (dem.MoveNext())
            {
                string key = dem.Current.Key;
                string value = dem.Current.Value;
                // Example: a=1, b=2, an empty c and secret s give a=1&b=2&key=s; if every pair is
                // dropped, the string begins with &key=.
                if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value))
                {
                    if (query.Length > 0)
                    {
                        query.Append("&");
                    }
                    query.Append(key).Append("=").Append(value);
                }
            }
            query.Append("&key=").Append(secret);
            //第三步：使用MD5加密
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            string query2 = query.ToString();
            byte[] bytes = md5.ComputeHash(Encoding.UTF8.GetBytes(query2));
            //第四步：把二进制转化为大写的十六进制
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                // Each byte becomes two uppercase hex digits, so the 16-byte hash always gives 32
                // characters.
                string hex = bytes[i].ToString("X").PadLeft(2, '0');
                if (hex.Length == 1)
                {
                    result.Append("0");
                }
                result.Append(hex);
            }
            return result.ToString();
        }
    }
}
