/*
 * A FileSystemWatcher for a local or network folder that notices when the folder drops away
 * (a network share going offline) and comes back. A timer checks the folder every interval;
 * when it returns, the watcher raises events again.
 */
using System;
using System.IO;
using System.Threading;

namespace SollaRo.ScannedDocumentManager.Classes
{
    public class NetFileSystemWatcher : FileSystemWatcher
    {
        private readonly Timer _timer;
        private bool _connected = true;

        public event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;

        public NetFileSystemWatcher(TimeSpan checkInterval)
        {
            _timer = new Timer(CheckFolder, null, checkInterval, checkInterval);
        }

        private void CheckFolder(object state)
        {
            var exists = Directory.Exists(Path);
            if (exists == _connected) return;

            _connected = exists;
            if (exists)
            {
                // A watcher whose folder went away has stopped; turning it on again resumes it.
                EnableRaisingEvents = false;
                EnableRaisingEvents = true;
            }

            ConnectionStateChanged?.Invoke(this, new ConnectionStateChangedEventArgs(exists ? ConnectionState.Reconnected : ConnectionState.Disconnected));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
