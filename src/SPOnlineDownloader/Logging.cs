/*
 * Appends timestamped lines to a log file beside the executable, locking one shared static object
 * so concurrent writers don't interleave; any failure while writing is swallowed, so callers never
 * get an exception.
 */
using System;
using System.IO;

namespace SPOnlineDownloader
{
    class Logging
    {
        private const string LOG_FILE = "SPOnlineDownloader.log";

        // The UI thread and the background workers write at the same time.
        private static readonly object _logLock = new object();

        public void WriteToLogFile(string strMessage)
        {
            try
            {
                lock (_logLock)
                {
                    File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LOG_FILE),
                        DateTime.Now.ToString("dd/MM/yyyy  HH:mm:ss") + " " + strMessage + Environment.NewLine);
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
