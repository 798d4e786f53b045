/*
 * Carries a byte array payload for a socket client event.
 */
using System;


namespace JalriMex.ERP.Utility
{
    public class SocketClientEventArgs : EventArgs
    {
        private byte[] _data;
        public byte[] Data { get { return _data; } set { _data = value; } }
    }
}
