/*
 * Hosts two WCF services in a console process. OpenHosts creates, adds CYServiceBehavior to and
 * opens one ServiceHost per service type. Main prints every endpoint address of the opened hosts
 * and then blocks its thread forever, so the hosts keep serving until the process is stopped.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using JalriMex.Service.Utility;

namespace JalriMex.Services
{
    /// <summary>
    /// 服务程序：按配置文件（system.serviceModel/services）打开BPMService和AuthorizationService，
    /// 一直运行到进程被停止（Ctrl+C）
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            foreach (ServiceHost host in OpenHosts())
            {
                foreach (var endpoint in host.Description.Endpoints)
                {
                    Console.WriteLine(endpoint.Address);
                }
            }
            // Main never returns, and the hosts are never closed here.
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// 为每个服务打开一个ServiceHost，基地址、终结点和绑定取自配置文件，并加上CYServiceBehavior
        /// </summary>
        public static IList<ServiceHost> OpenHosts()
        {
            var hosts = new List<ServiceHost>();
            foreach (Type serviceType in new[] { typeof(BPMService), typeof(AuthorizationService) })
            {
                var host = new ServiceHost(serviceType);
                // The behavior is added before Open because a ServiceHost's description can no
                // longer be changed once the host is opened.
                host.Description.Behaviors.Add(new CYServiceBehavior());
                host.Open();
                hosts.Add(host);
            }
            return hosts;
        }
    }
}
