using System;
using log4net;

namespace Pridelio.ActivationTool.Core
{
    /// <summary>
    /// The tool's log, written through the log4net logger Program configures from App.config.
    /// Before Initialize nothing is written.
    /// </summary>
    internal static class LoggerHelper
    {
        static ILog _log;

        internal static void Initialize(ILog log)
        {
            _log = log;
        }

        internal static void LogInfo(string message)
        {
            if (_log != null) _log.Info(message);
        }

        internal static void LogError(string message)
        {
            if (_log != null) _log.Error(message);
        }

        internal static void LogError(string message, Exception ex)
        {
            if (_log != null) _log.Error(message, ex);
        }
    }
}
