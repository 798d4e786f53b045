using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Web;
using System.Xml.Linq;
using JalriMex.ApplicationServices;
using JalriMex.AuthorizationObject;
using MessageServer;
using Xunit;

// MessageTests swaps Mono's configuration system back while System.Web starts (see below): no
// other test may read the configuration at that moment.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JalriMex.Tests
{
    /// <summary>
    /// 003's OA/IM/CAS clients against the stand-in server (stubs/MessageServer) on the port of the test config.
    /// </summary>
    public class MessageTests
    {
        private static readonly Server server;
        private static readonly string host;

        static MessageTests()
        {
            // Under Mono, System.Web's first use (IOAService's Page, the SOAP proxies) swaps in a
            // configuration system that, outside the default AppDomain (xunit's test domain), reads
            // no application config file: the client one is put back.
            FieldInfo system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            object client = system.GetValue(null);
            RuntimeHelpers.RunClassConstructor(typeof(HttpRuntime).TypeHandle);
            system.SetValue(null, client);
            // Mono reads a config file once (RefreshSection does nothing): the stand-in takes the
            // port that App.config names.
            Uri im = new Uri(ConfigurationManager.AppSettings["IM_Url"]);
            server = new Server(im.Port);
            host = im.Authority;
        }

        public MessageTests()
        {
            server.Received.Clear();
        }

        [Fact]
        public void OAMessageReachesTheUsersWithItsTextAndSmsFlag()
        {
            List<CYUser> users = new List<CYUser>
            {
                new CYUser { UserID = "u1", UserCode = "U001", OAUrl = host, OAFromUserCode = "U003" },
                new CYUser { UserID = "u2", UserCode = "U002" } // no OA host: skipped
            };

            Assert.True(IOAService.SendOAMsg(users, "T1", "流程名称：报销。", true));

            Message sent = server.Received.Single();
            Assert.Equal("SendICUMsgByCode", sent.Operation);
            Assert.Equal("U003", sent.Values["strFromUserCode"]);
            Assert.Equal("U001", sent.Values["strToUserCodes"]);
            Assert.Equal("有您的待办事项，请点此链接进行处理。流程名称：报销。\nhttp://127.0.0.1/Task.aspx?UserTaskID=T1&UserID=u1&amp;", sent.Values["strContent"]);
            Assert.Equal("JalriMex", sent.Values["strAppName"]);
            Assert.Equal("1", sent.Values["bSendSMS"]);
        }

        [Fact]
        public void OAMessageToAnUnknownOAUserIsNotSent()
        {
            List<CYUser> users = new List<CYUser> { new CYUser { UserID = "u9", UserCode = "U999", OAUrl = host, OAFromUserCode = "U003" } };

            Assert.False(IOAService.SendResultMsg(users, "T1", "已办理完成"));
            Assert.Equal("已办理完成,http://127.0.0.1/Task.aspx?UserTaskID=T1&UserID=u9&amp;</a>", server.Received.Single().Values["strContent"]);
        }

        [Fact]
        public void IMMessageReachesEachUserWithTheTaskLink()
        {
            List<CYUser> users = new List<CYUser> { new CYUser { UserID = "u1" }, new CYUser { UserID = "" }, new CYUser { UserID = "u2" } };

            Assert.True(IMService.SendIMMsg(users, "T1"));

            Assert.Equal(new[] { "u1", "u2" }, server.Received.Select(m => m.Values["toUserIds"]));
            Message first = server.Received[0];
            Assert.Equal("SendMsgData", first.Operation);
            Assert.Equal("bpm", first.Values["fromUserId"]);
            Assert.Equal("有您的待办事项，请点此链接进行处理,http://127.0.0.1/DoTask.aspx?UserTaskID=T1&UserID=u1&amp;", first.Values["msg"]);

            // The end of a flow: each user's link carries their own ID.
            server.Received.Clear();
            Assert.True(IMService.SendEndWFIMMsg(new[] { "u1", "u2" }, "报销"));
            Assert.Equal(new[] { "u1", "u2" }, server.Received.Select(m => m.Values["toUserIds"]));
            Assert.EndsWith("?UserID=u2", server.Received[1].Values["msg"]);
        }

        [Fact]
        public void OADirectoryGivesDepartmentsAndUsers()
        {
            XElement depts = XElement.Parse(IOAService.GetAllData("d", host));
            XElement users = XElement.Parse(IOAService.GetAllData("u", host));

            Assert.Equal(new[] { "D01", "D02", "D03" }, depts.Elements("Dept").Select(d => (string)d.Element("DeptID")));
            Assert.Equal("张三", (string)users.Elements("User").First().Element("UserName"));
        }

        [Fact]
        public void CasTicketGivesTheUserOrTheFailSentinel()
        {
            IOAService oa = new IOAService();

            Assert.Equal("U002", oa.getUsernameByTicket("http://" + host, "ST-U002"));
            Assert.Equal("ValidateTicketFail", oa.getUsernameByTicket("http://" + host, "ST-nobody"));
        }
    }
}
