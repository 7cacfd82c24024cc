/*
 * Watches one MTA log file through a public inner FileSystemWatcher that starts raising events at
 * once. It watches clientscript.log in the client folder, or server.log in the server's
 * mods\deathmatch\logs folder.
 */
using System.Windows.Forms;
using System.IO;

namespace Core
{
    public class MtaLogFile : System.IO.FileSystemWatcher
    {
        public FileSystemWatcher _LogFileWatcher;
        string _Path;

        public enum LogFile
        {
            SERVER_LOG = 0,
            CLIENT_LOG = 1,
        };

        public MtaLogFile(LogFile file)
        {
            _Path = (file == LogFile.CLIENT_LOG) ? MTAPaths.GetMTAClientPath() : MTAPaths.GetMTAServerPath();
            // On an empty path the inner watcher stays null, so callers must check _LogFileWatcher
            // before subscribing to its events.
            if (_Path.Length > 0)
            {
                if (file == LogFile.SERVER_LOG)
                    _Path = _Path + "\\mods\\deathmatch\\logs";
                _LogFileWatcher = new FileSystemWatcher(_Path, (file == LogFile.CLIENT_LOG)? "clientscript.log" : "server.log");
                _LogFileWatcher.EnableRaisingEvents = true;                
            }        
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _LogFileWatcher != null)
                _LogFileWatcher.Dispose();
            base.Dispose(disposing);
        }
    }
}
