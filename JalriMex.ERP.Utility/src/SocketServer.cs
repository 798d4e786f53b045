/*
 * Runs a TCP server on background threads. Start begins listening and starts one accept thread,
 * which wraps each accepted TcpClient in a ClientConnection, adds it to the shared client list,
 * raises ClientConnected and then starts a receive thread for it. Each receive thread raises
 * DataReceived until Receive returns null, then removes and closes its client. Events fire on
 * these worker threads, not on the thread that called Start. Every touch of the client list is
 * locked, because Stop works on it from another thread.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using JalriMex.ERP.Model.Enums;

namespace JalriMex.ERP.Utility
{
    /// <summary>
    /// Listens on ip:port after Start, raises ClientConnected for each accepted client and
    /// DataReceived for each block it sends; Stop closes the listener and every client.
    /// </summary>
    public class SocketServer
    {
        private readonly TcpListener _listener;
        private readonly List<ClientConnection> _clients = new List<ClientConnection>();

        public string Uid { get; set; } = Guid.NewGuid().ToString();

        public event EventHandler<SocketServerClientEventArgs> ClientConnected;

        public event EventHandler<SocketServerDataEventArgs> DataReceived;

        public SocketServer(NetworkType type, IPAddress ip, int port)
        {
            _listener = new TcpListener(ip, port);
        }

        public void Start()
        {
            _listener.Start();
            // A background thread lets the process exit while AcceptTcpClient is still blocked.
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Stop();
            lock (_clients)
            {
                _clients.ForEach(delegate(ClientConnection x) { x.Close(); });
                _clients.Clear();
            }
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var client = new ClientConnection(_listener.AcceptTcpClient());
                    lock (_clients) _clients.Add(client);
                    ClientConnected?.Invoke(this, new SocketServerClientEventArgs { Client = client });
                    new Thread(() => Receive(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // Stop() closed the listener.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Receive(ClientConnection client)
        {
            byte[] data;
            // A null from Receive marks the end of this client's stream and ends the loop.
            while ((data = client.Receive()) != null)
            {
                DataReceived?.Invoke(this, new SocketServerDataEventArgs { Client = client, Data = data });
            }
            lock (_clients) _clients.Remove(client);
            client.Close();
        }
    }
}
