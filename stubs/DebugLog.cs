// Stand-in for the HP Support Framework library, which can't be had: debug logging to the file
// named by the DEBUGLOG environment variable.
using System;
using System.IO;

namespace HP.SupportFramework.Common.Utilities
{
    public static class DebugLog
    {
        private static string m_appName = "";
        private static string m_logFile = null;
        private static bool m_consoleMode = false;

        /// <summary>
        /// Logging is on when DEBUGLOG names a file. isLogonMode changes nothing here.
        /// </summary>
        public static void Init(string appName, bool isLogonMode, bool consoleMode)
        {
            m_appName = appName;
            m_consoleMode = consoleMode;
            m_logFile = Environment.GetEnvironmentVariable("DEBUGLOG");
        }

        public static bool IsDebug
        {
            get { return !string.IsNullOrEmpty(m_logFile); }
        }

        /// <summary>
        /// Writes one line: a timestamp, the app name and the message. In console mode the line
        /// goes to standard error instead of the file.
        /// </summary>
        public static void LogDebugMessage(string message)
        {
            if (!IsDebug)
                return;
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + m_appName + " " + message;
            if (m_consoleMode)
            {
                Console.Error.WriteLine(line);
            }
            else
            {
                File.AppendAllText(m_logFile, line + Environment.NewLine);
            }
        }
    }
}
