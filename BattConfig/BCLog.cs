/*
 * Writes timestamped, thread-tagged debug lines to one shared log file, which is opened on first
 * write and guarded by one lock so concurrent callers neither interleave lines nor open it twice.
 */
using System;
using System.Threading;
using System.Text;
using System.IO;

namespace BattConfig
{
    public static class BCLog
    {
        public static bool LogDebug {
            get { return debug; }
            set { debug = value; }
        }

        public static void Debug(string msg) {
            // While debug logging is off, messages are dropped and the file is never opened.
            if (debug) Writeln(msg);
        }

        private static void Writeln(string msg) {
            lock (lockObject) {
                Open();

                StringBuilder b = new StringBuilder(128);
                b.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                b.Append(" ");
                // An unnamed thread adds nothing here, leaving two adjacent spaces.
                b.Append(Thread.CurrentThread.Name);
                b.Append(" ");
                b.Append(msg);
                streamWriter.WriteLine(b);
                // Flushing each line keeps the file current even though the writer is never
                // closed.
                streamWriter.Flush();
            }
        }

        private static void Open() {
            if (logFile == null) {
                if (debug) {
                    // Append mode keeps lines from earlier runs.
                    logFile = new FileStream("\\battconfig.log.txt", FileMode.Append, FileAccess.Write); 
                } else {
                    logFile = new FileStream("\\battconfig.log.txt", FileMode.Create, FileAccess.Write); 
                }
                streamWriter = new StreamWriter(logFile);
            }
        }

        private static bool debug = false;
        private static FileStream logFile = null;
        private static StreamWriter streamWriter = null;
        private static object lockObject = new int[0];
    }
}
