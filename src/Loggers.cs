/*
 * Stamps a line with the local time when asked and passes it, with its level, to whoever handles
 * loggerEvent. Nothing is written to disk here, and the level filters nothing.
 */
using System;

namespace TBOX_OBD_Tool
{
    public enum LogLevels
    {
        Error,
        Debug,
        None,
        All
    }

    public class LoggerEventArgs : EventArgs
    {
        public LogLevels logLevels;
        public string strData;
    }

    /// <summary>
    /// The serial tab's log: WriteLog hands each line to loggerEvent, which mainForm shows in rb_Log.
    /// </summary>
    public class Loggers
    {
        private static readonly Loggers instance = new Loggers();
        public static Loggers GetInstance()
        {
            return instance;
        }

        public event EventHandler<LoggerEventArgs> loggerEvent;

        public void WriteLog(LogLevels level, string data, bool withTime)
        {
            if (withTime)
            {
                // The stamp has millisecond precision, and two spaces separate it from the text.
                data = "[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "]  " + data;
            }
            loggerEvent?.Invoke(this, new LoggerEventArgs { logLevels = level, strData = data });
        }
    }
}
