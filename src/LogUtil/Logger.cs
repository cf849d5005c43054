using System;
using System.Diagnostics;
using System.IO;

namespace LogUtil
{
    /// <summary>
    /// Appends timestamped lines to name.log in the given directory, or in the working directory
    /// when that is empty. A message is written only when its level is at or below the logger's.
    /// </summary>
    public class Logger
    {
        private string _logFile;
        private TraceLevel _level;

        public Logger(string name, TraceLevel level, string directory)
        {
            _logFile = Path.Combine(directory, name + ".log");
            _level = level;
        }

        public void LogMessage(string message, TraceLevel level)
        {
            if (level == TraceLevel.Off || level > _level)
            {
                return;
            }

            File.AppendAllText(_logFile, string.Format("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}{3}", DateTime.Now, level, message, Environment.NewLine));
        }
    }
}
