using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using JalriMex.DraviTec;
using JalriMex.Service.Utility;
using JalriMex.Services;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>JalriMex.Services opened in-process as Program opens it, from this assembly's config (port 48080).</summary>
    public class ServerHostFixture : IDisposable
    {
        readonly IList<ServiceHost> hosts = Program.OpenHosts();

        public void Dispose()
        {
            foreach (ServiceHost host in hosts)
            {
                host.Close();
            }
        }
    }

    /// <summary>015's clients → channel pool → the services → 004/009's managers → MariaDB (db/100_*, db/300_*).</summary>
    public class ServerTests : IClassFixture<ServerHostFixture>
    {
        [Fact]
        public void LoginUserIsReadThroughAuthorizationService()
        {
            var user = AuthorizationWrapperManager.Manager.GetUser("admin").OriginalUser;
            Assert.Equal("00000000-0000-0000-0000-000000000000", user.UserID);
            Assert.Equal("0DPiKuNIrrVmD8IUCuw1hQxNqZcBAgME", user.Password);
            Assert.Null(AuthorizationWrapperManager.Manager.GetUser("nobody").OriginalUser);
        }

        [Fact]
        public void BusinessTypesAreReadThroughBPMService()
        {
            var type = BPMManager.Manager.GetAllWFBisTypes().Single().OriginalWFBusinessType;
            Assert.Equal("FYBX", type.WFBisTypeCode);
            Assert.True(type.IsValid);
        }

        [Fact]
        public void DatabaseErrorReachesClientAsSqlFault()
        {
            // P1GetUserByName's parameter is VARCHAR(50): MariaDB refuses a longer name.
            Assert.Throws<FaultException<CYSqlFault>>(() => AuthorizationWrapperManager.Manager.GetUser(new string('x', 60)));
        }
    }
}
