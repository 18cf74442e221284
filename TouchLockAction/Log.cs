/*
 * Writes timestamped, thread-named debug lines to one log file, only while LogDebug is on; Writeln
 * holds a shared lock, opens the file on first use, and flushes each line.
 */
using System;
using System.IO;
using System.Threading;
using System.Text;

namespace TouchLockAction
{
	public static class Log
	{
		private static bool debug = false;
		private static FileStream logFile=null;
		private static StreamWriter streamWriter=null;
		/// <summary>
		/// Serializes first-time opening and writes, so threads don't open the file twice or
		/// interleave lines.
		/// </summary>
		private static object lockObject = new int[0];
		
		public static bool LogDebug
        {
			get
			{
				return debug;
			}
			set
			{
				debug = value;
			}
        }

		public static void Debug(string msg)
		{
		    if (debug)
		    {
		        Writeln(msg);
		    }
		}

		private static void Writeln(string msg)
		{
			lock (lockObject)
			{
				Open();
				StringBuilder str = new StringBuilder(128);
				str.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
				str.Append(" ");
				str.Append(Thread.CurrentThread.Name);
				str.Append(" ");
				str.Append(msg);
				streamWriter.WriteLine(str);
				// Flushing each line keeps the file current, since the writer is never closed.
				streamWriter.Flush();
			} // lock
		}

		private static void Open()
		{
		    if (logFile == null)
		    {
		        // The flag at first open picks the mode: Append keeps older lines, Create
		        // truncates the file.
		        if (debug)
		        {
		            logFile = new FileStream("\\touchlockaction.log.txt", FileMode.Append,
		                FileAccess.Write);
		        }
		        else
		        {
		            logFile = new FileStream("\\touchlockaction.log.txt", FileMode.Create, FileAccess.Write);
		        }
		        streamWriter = new StreamWriter(logFile);
		    }
		}
	}
}
