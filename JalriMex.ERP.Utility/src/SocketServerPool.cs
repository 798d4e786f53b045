/*
 * Keeps a list of SocketServer instances that can be added, looked up by position or Uid, removed,
 * and stopped together on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalriMex.ERP.Model.Enums;

namespace JalriMex.ERP.Utility
{
    public class SocketServerPool : IDisposable
    {
        public List<SocketServer> Servers
        {
            get;
            set;
        } = new List<SocketServer>();

        public SocketServer this[int index]
        {
            get
            {
                // Out-of-range indexes return null instead of throwing.
                if (index >= 0 && index < Servers.Count)
                    return Servers[index];

                return null;
            }
        }

        public SocketServer this[string name]
        {
            get
            {
                // When several servers share a Uid, the first in list order is returned; no match
                // gives null.
                IEnumerable<SocketServer> instances = from x in Servers where x.Uid == name select x;

                if (instances.Count() > 0) return instances.First();

                return null;
            }
        }

        public void Dispose()
        {
            // Every server is stopped before the list is cleared, so the pool is empty after
            // Dispose.
            Servers.ForEach(delegate(SocketServer x) { x.Stop(); });

            Servers.Clear();
        }

        public SocketServer Add(NetworkType type, System.Net.IPAddress ip, int port)
        {
            var server = new SocketServer(type, ip, port);

            Servers.Add(server);
            return server;
        }

        public bool Remove(string name)
        {
            // Removes every server with that Uid; false means none matched.
            int i = Servers.RemoveAll(delegate(SocketServer x) { return x.Uid == name; });

            if (i <= 0)
                return false;

            return true;
        }

        public bool Remove(int index)
        {
            // Any exception from RemoveAt, such as one for an out-of-range index, becomes a false
            // result.
            try
            {
                Servers.RemoveAt(index);
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
