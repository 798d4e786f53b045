/*
 * Event data naming the ClientConnection that a socket server event concerns.
 */
using System;


namespace JalriMex.ERP.Utility
{
    public class SocketServerClientEventArgs : EventArgs
    {
        private ClientConnection _client;

        public ClientConnection Client
        {
            get { return _client; }
            set { _client = value; }
        }
    }
}
