/*
 * Rewrites the address of a generated SOAP client so that it calls the same service path on
 * another host. One shared ClientContext is handed out through Instance, and callers pass each
 * client to WrapService before they invoke it.
 */
using System;
using System.Web.Services.Protocols;

namespace JalriMex.ApplicationServices
{

    public class ClientContext
    {
        public static ClientContext Instance { get { return Nested.instance; } }

        private string FormatStr(string oldUrl, string newIP)
        {
            string newUrl = "";
            string[] _oldUrl = oldUrl.Split(new string[] { "//" }, StringSplitOptions.None);
            if (_oldUrl.Length == 2)
            {
                string[] s = _oldUrl[1].Split(new char[] { '/' });
                newUrl = _oldUrl[0] + "//" + newIP;
                if (s.Length > 1)
                {
                    for (int i = 1; i < s.Length; i++)
                    {
                        newUrl = newUrl + "/" + s[i];
                    }
                    return newUrl;
                }
                else
                    throw new ApplicationException("无效的web服务Url:" + oldUrl);
            }
            else
            {
                throw new ApplicationException("无效的web服务Url:" + oldUrl);
            }
        }

        public void WrapService(SoapHttpClientProtocol service, string WebIp)
        {
            service.Url = FormatStr(service.Url,WebIp);
        }

        private class Nested
        {
            static Nested() { }
            internal static readonly ClientContext instance = new ClientContext();
        }
    }
}
