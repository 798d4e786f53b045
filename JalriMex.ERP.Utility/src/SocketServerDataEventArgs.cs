/*
 * Event data pairing a ClientConnection with a byte array payload for a socket server event.
 */
using System;

namespace JalriMex.ERP.Utility
{
    public class SocketServerDataEventArgs : EventArgs
    {
        private ClientConnection _client;
        private byte[] _data;
        public ClientConnection Client { get { return _client; } set { _client = value; } }

        public byte[] Data { get { return _data; } set { _data = value; } }
    }
}
