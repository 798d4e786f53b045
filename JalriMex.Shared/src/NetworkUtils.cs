using System;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;

namespace JalriMex.Shared
{
    /// <summary>
    /// 网络工具，扩展系统提供的类库
    /// </summary>
    public static class NetworkUtils
    {
        /// <summary>
        /// Ping 能够接受最小超时时长（单位：毫秒）
        /// </summary>
        public const int MinTimeout = 36;

        /// <summary>
        /// Ping 默认超时时长（单位：毫秒）
        /// </summary>
        public const int DefaultTimeout = 120;

        [DllImport("wininet.dll")]
        private static extern bool InternetGetConnectedState(
            int Description, int ReservedValue);

        /// <summary>
        /// 通过检查 IE 设置更新值状态来检查是否连接 Internet
        /// </summary>
        /// <returns>已连接 Internet 返回 true，否则返回 false</returns>
        public static bool IsConnectInternet()
        {
            // The two zero arguments ask for no flag output; the call reports only whether the
            // system considers itself online.
            try
            {
                return InternetGetConnectedState(0, 0);
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                // Without wininet.dll (Mono), any network connection that is up counts as online.
                return NetworkInterface.GetIsNetworkAvailable();
            }
        }

        /// <summary>
        /// 通过 Ping 命令检查指定 IP 或域名能否连通
        /// </summary>
        /// <param name="ipOrDName">一个 IP 或域名值</param>
        /// <returns>如果能连通返回 true，否则返回 false</returns>
        public static bool PingIpOrDomainName(string ipOrDName)
        {
            return PingIpOrDomainName(ipOrDName, DefaultTimeout);
        }

        /// <summary>
        /// 通过 Ping 命令检查指定 IP 或域名能否连通
        /// </summary>
        /// <param name="ipOrDName">一个 IP 或域名值</param>
        /// <param name="timeoutMilliseconds">超时时间（毫秒）</param>
        /// <returns>能连通返回 true，否则返回 false</returns>
        public static bool PingIpOrDomainName(string ipOrDName, int timeoutMilliseconds)
        {
            IPStatus result;
            return PingIpOrDomainName(ipOrDName, timeoutMilliseconds, out result);
        }

        /// <summary>
        /// 通过 Ping 命令检查指定 IP 或域名能否连通
        /// </summary>
        /// <param name="ipOrDName">一个 IP 或域名值</param>
        /// <param name="result">Ping 返回值</param>
        /// <returns>能连通返回 true，否则返回 false</returns>
        public static bool PingIpOrDomainName(string ipOrDName, out IPStatus result)
        {
            return PingIpOrDomainName(ipOrDName, DefaultTimeout, out result);
        }

        /// <summary>
        /// 通过 Ping 命令检查指定 IP 或域名能否连通
        /// </summary>
        /// <param name="ipOrDName">一个 IP 或域名值</param>
        /// <param name="timeoutMilliseconds">超时时间（毫秒）</param>
        /// <param name="result">Ping 返回值</param>
        /// <returns>如果能连通返回 true，否则返回 false</returns>
        public static bool PingIpOrDomainName(string ipOrDName, int timeoutMilliseconds, out IPStatus result)
        {
            // An empty name gives BadDestination and no connectivity gives HardwareError, both
            // without sending a ping.
            if (string.IsNullOrEmpty(ipOrDName))
            {
                result = IPStatus.BadDestination;
            }
            else if (!IsConnectInternet())
            {
                result = IPStatus.HardwareError;
            }
            else
            {
                // Timeouts below MinTimeout are raised to it. Example: 10 ms becomes 36 ms.
                InternalPingIPOrDomainName(ipOrDName.Trim(), Math.Max(timeoutMilliseconds, MinTimeout), out result);
            }

            return result == IPStatus.Success;
        }

        private static bool InternalPingIPOrDomainName(string ipOrDName, int timeoutMilliseconds, out IPStatus result)
        {
            try
            {
                //创建Ping对象，调用Ping命令
                Ping myPing = new Ping();
                //调用PingOptions设置允许数据包内分段
                PingOptions po = new PingOptions();
                //设置素据包内分段值
                po.DontFragment = true;
                // An empty payload sends an echo request with no data bytes.
                string strData = "";

                byte[] data = Encoding.UTF8.GetBytes(strData);
                PingReply objPingReply = myPing.Send(ipOrDName, timeoutMilliseconds, data, po);
                result = objPingReply.Status;
            }
            catch (Exception)
            {
                // Any exception, such as an unresolvable host name, is reported as Unknown instead
                // of being thrown.
                result = IPStatus.Unknown;
            }

            return result == IPStatus.Success;
        }
    }
}
