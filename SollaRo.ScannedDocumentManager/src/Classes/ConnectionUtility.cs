using Microsoft.SharePoint.Client;
using System;
using System.Runtime;

namespace SollaRo.ScannedDocumentManager.Classes
{
    public class ConnectionStateChangedEventArgs : EventArgs
    {
        public ConnectionStateChangedEventArgs(ConnectionState connectionState)
        {
            this.ConnectionState = connectionState;
        }

        public ConnectionState ConnectionState { get; private set; }
    }

    public enum ConnectionState
    {
        Connected,
        Disconnected,
        Reconnected,
    }
}
