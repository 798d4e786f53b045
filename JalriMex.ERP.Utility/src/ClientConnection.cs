using System;
using System.IO;
using System.Net.Sockets;

namespace JalriMex.ERP.Utility
{
    /// <summary>
    /// One client accepted by a SocketServer.
    /// </summary>
    public class ClientConnection
    {
        private readonly TcpClient _client;
        private readonly byte[] _buffer = new byte[8192];

        public ClientConnection(TcpClient client)
        {
            _client = client;
        }

        public void Send(byte[] data)
        {
            _client.GetStream().Write(data, 0, data.Length);
        }

        /// <summary>
        /// Blocks until data arrives; returns null once the peer or Close ends the connection.
        /// </summary>
        public byte[] Receive()
        {
            int read;
            try
            {
                read = _client.GetStream().Read(_buffer, 0, _buffer.Length);
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is InvalidOperationException)
            {
                read = 0;
            }
            if (read <= 0)
                return null;

            byte[] data = new byte[read];
            Array.Copy(_buffer, data, read);
            return data;
        }

        public void Close()
        {
            _client.Close();
        }
    }
}
