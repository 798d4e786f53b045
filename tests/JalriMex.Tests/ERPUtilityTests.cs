/*
 * Checks ERP utilities against fixed inputs: GB2312 area-position coding both ways, request
 * signing, object difference checks, a pooled TCP server and a log4net appender that writes to
 * System.Diagnostics.Trace. The socket test finds a free loopback port and drives the server with
 * a real client. It then shows that disposing the pool closes open connections and stops
 * listening. The trace test adds a listener to the process-wide Trace.Listeners and removes it
 * again in finally.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using EvdeTec.Appender;
using JalriMex.ERP.Model;
using JalriMex.ERP.Model.Enums;
using JalriMex.ERP.Utility;
using log4net.Core;
using log4net.Layout;
using Xunit;

namespace JalriMex.Tests
{
    public class ERPUtilityTests
    {
        /// <summary>
        /// Each character becomes two zero-padded decimal pairs. 中's D6 D0 gives 214-160=54 and
        /// 208-160=48, so 5448. Ａ's A3 C1 gives 03 and 33.
        /// </summary>
        [Fact]
        public void CodingGivesGB2312AreaCodesBothWays()
        {
            // 中 = D6 D0, 国 = B9 FA, Ａ (A made full-width) = A3 C1; each byte minus 160.
            Assert.Equal("544825900333", CodingUtil.CharacterToCoding("中国A"));
            // 1601 is area 16, position 01. 0333 is area 03, position 33, the full-width A, and
            // the test expects the plain A back.
            Assert.Equal("啊", CodingUtil.CodingToChinese("1601"));
            Assert.Equal("A", CodingUtil.CodingToChinese("0333"));
        }

        [Fact]
        public void SignIsUpperMd5OfSortedNonEmptyPairsAndKey()
        {
            // The empty value of c leaves that pair out, and a and b are joined in key order, not
            // insertion order.
            var parameters = new Dictionary<string, string> { { "b", "2" }, { "c", "" }, { "a", "1" } };
            // MD5("a=1&b=2&key=k")
            Assert.Equal("F8F06AFA2E241A36469B9DAC959B3474", SignUtil.SignRequest(parameters, "k"));
        }

        [Fact]
        public void ComparisonReportsWhetherObjectsDiffer()
        {
            // These are three separate instances: same equals source in value, and other differs
            // only in Code. Each method must therefore compare values rather than references.
            var source = new MenuEntity { Name = "a", Code = "1" };
            var same = new MenuEntity { Name = "a", Code = "1" };
            var other = new MenuEntity { Name = "a", Code = "2" };

            // Both methods return true when the objects differ and false when they match.
            Assert.False(ComparisonUtil.DifferenceComparison(source, same));
            Assert.True(ComparisonUtil.DifferenceComparison(source, other));
            Assert.False(ComparisonUtil.DifferenceJson<MenuEntity, MenuEntity>(source, same));
            Assert.True(ComparisonUtil.DifferenceJson<MenuEntity, MenuEntity>(source, other));
        }

        [Fact]
        public void PoolServerAnswersALoopbackPeerUntilDisposed()
        {
            // Binding port 0 lets the system pick a free port. The probe is stopped at once so the
            // pool's server can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var pool = new SocketServerPool();
            SocketServer server = pool.Add(NetworkType.Tcp, IPAddress.Loopback, port);
            // Each new client gets hi; at once, and every received chunk is sent back upper-cased.
            server.ClientConnected += (s, e) => e.Client.Send(Encoding.ASCII.GetBytes("hi;"));
            server.DataReceived += (s, e) => e.Client.Send(Encoding.ASCII.GetBytes(Encoding.ASCII.GetString(e.Data).ToUpper()));
            server.Start();
            // The pool indexes its servers by Uid.
            Assert.Same(server, pool[server.Uid]);

            using (var peer = new TcpClient())
            {
                // With a 5000 ms timeout, a missing reply makes Read throw instead of blocking the
                // test.
                peer.ReceiveTimeout = 5000;
                peer.Connect(IPAddress.Loopback, port);
                NetworkStream stream = peer.GetStream();
                Assert.Equal("hi;", Read(stream, 3));
                stream.Write(Encoding.ASCII.GetBytes("ping"), 0, 4);
                Assert.Equal("PING", Read(stream, 4));

                // Disposing the pool closes this connection, so the next Read returns 0 bytes. It
                // also stops the listener, so a new connection is refused.
                pool.Dispose();
                Assert.Equal(0, stream.Read(new byte[1], 0, 1));
            }
            Assert.Throws<SocketException>(() => new TcpClient().Connect(IPAddress.Loopback, port));
        }

        private static string Read(NetworkStream stream, int count)
        {
            var buffer = new byte[count];
            // TCP may deliver the bytes in pieces, so this reads until count bytes arrive. A read
            // of 0 means the peer closed, and it fails the assert.
            for (int n = 0, read; n < count; n += read)
                Assert.NotEqual(0, read = stream.Read(buffer, n, count - n));
            return Encoding.ASCII.GetString(buffer);
        }

        [Fact]
        public void TraceAppenderWritesRenderedEventUnderLoggerName()
        {
            var listener = new CategoryListener();
            // Trace.Listeners is shared by the whole process, hence the removal in finally.
            Trace.Listeners.Add(listener);
            try
            {
                var appender = new TraceAppender { Layout = new PatternLayout("%level %message") };
                // The logger name Shop.Sales must come out as the category, and the
                // layout-rendered text as the message.
                appender.DoAppend(new LoggingEvent(typeof(ERPUtilityTests), null, "Shop.Sales", Level.Warn, "sold out", null));
                Assert.Equal("Shop.Sales|WARN sold out", listener.Text);
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
        }

        /// <summary>
        /// Only Write with a category records anything, so the expected text shows that the
        /// appender used that overload.
        /// </summary>
        private class CategoryListener : TraceListener
        {
            public string Text = "";
            public override void Write(string message, string category) { Text += category + "|" + message; }
            public override void Write(string message) { }
            public override void WriteLine(string message) { }
        }
    }
}
