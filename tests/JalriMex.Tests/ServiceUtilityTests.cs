/*
 * Hosts a single-instance counting service on a fixed local endpoint, opened fresh in each test's
 * constructor and closed in Dispose. The tests drive ChannelPoolWrapper.Using through the
 * "PoolTest" configuration names. They check that a fault listed as an ExceptionHit reaches the
 * caller at once, that a communication failure is retried the given number of times, and that a
 * channel that failed is replaced while a good one is reused.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using JalriMex.Service.Utility;
using Xunit;

namespace JalriMex.Tests
{
    [ServiceContract]
    public interface IPoolTestService
    {
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        int Call(bool fault);
    }

    /// <summary>
    /// With a single instance, the host uses the object passed to it, so the test can read Calls
    /// directly.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class PoolTestService : IPoolTestService
    {
        public int Calls;

        public int Call(bool fault)
        {
            Calls++;
            if (fault)
            {
                throw new FaultException<CYSqlFault>(new CYSqlFault(), "sql");
            }
            return Calls;
        }
    }

    /// <summary>The pools of App.config's "PoolTest" entries against a host of this test on its endpoint.</summary>
    public class ServiceUtilityTests : IDisposable
    {
        readonly PoolTestService service = new PoolTestService();
        ServiceHost host;

        public ServiceUtilityTests()
        {
            OpenHost();
        }

        void OpenHost()
        {
            host = new ServiceHost(service);
            host.AddServiceEndpoint(typeof(IPoolTestService), new BasicHttpBinding(), "http://127.0.0.1:47931/PoolTest");
            host.Open();
        }

        public void Dispose()
        {
            host.Close();
        }

        [Fact]
        public void HitFaultReachesCallerWithoutRetry()
        {
            // The retry count is 3, but the fault matches ExceptionHit<CYSqlFault>, so the call
            // runs only once.
            Assert.Throws<FaultException<CYSqlFault>>(() => ChannelPoolWrapper<IPoolTestService>.Using("PoolTest", 3,
                client => client.Call(true), new ExceptionHit<CYInvalidUserFault>(), new ExceptionHit<CYSqlFault>()));
            Assert.Equal(1, service.Calls);
        }

        [Fact]
        public void CommunicationFailureIsRetriedUpToCountThenThrown()
        {
            int attempts = 0;
            // With a count of 2, the delegate runs three times: one first attempt and two retries.
            Assert.ThrowsAny<CommunicationException>(() => ChannelPoolWrapper<IPoolTestService>.Using("PoolTestDown", 2,
                client => { attempts++; return client.Call(false); }, new ExceptionHit<CYSqlFault>()));
            Assert.Equal(3, attempts);
        }

        [Fact]
        public void FailedChannelIsNotReusedAndGoodOneIs()
        {
            var channels = new List<IPoolTestService>();
            Func<IPoolTestService, int> call = client => { channels.Add(client); return client.Call(false); };

            // The first call returns 1. The call on the closed host fails before the service
            // counts it. After reopening, the next call returns 2, and the pool hands back the
            // first channel for the second call but a new one after the failure.
            ChannelPoolWrapper<IPoolTestService>.Using("PoolTest", call);
            host.Close();
            Assert.ThrowsAny<CommunicationException>(() => ChannelPoolWrapper<IPoolTestService>.Using("PoolTest", call));
            OpenHost();
            Assert.Equal(2, ChannelPoolWrapper<IPoolTestService>.Using("PoolTest", call));

            Assert.Same(channels[0], channels[1]);
            Assert.NotSame(channels[1], channels[2]);
        }
    }
}
