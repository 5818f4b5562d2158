using System;
using System.IO;

namespace OBD_Test
{
    public enum LogLevel
    {
        Error,
        Info,
        Debug,
        Assert
    }

    /// <summary>
    /// The CAN tab's log file: one file a day beside the program.
    /// </summary>
    public class Logger
    {
        private static readonly object fileLock = new object();

        public void WriteLog(LogLevel level, string msg)
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log_" + DateTime.Now.ToString("yyyyMMdd") + ".txt");
            lock (fileLock)
            {
                File.AppendAllText(file, DateTime.Now.ToString("HH:mm:ss.fff") + " [" + level + "] " + msg + Environment.NewLine);
            }
        }
    }
}
