/*
 * ILogger implementation that forwards messages to a single log4net logger. The static constructor
 * loads the XML configuration once, before first use. Every method checks that its level is
 * enabled before it formats or writes anything, so disabled levels cost no formatting.
 */
using log4net;
using System;
using System.IO;
using System.Reflection;
using TalsaTix.Tool.Abstractions;

namespace TalsaTix.Tool.Infrastructure.Logger
{
    public class Log4NetLogger : ILogger
    {
        private static readonly ILog Log;

        static Log4NetLogger()
        {
            // The config file is looked for in a Bin folder under the app domain's base directory,
            // e.g. C:\site\Bin\Log4net.config.
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bin", "Log4net.config");

            log4net.Config.XmlConfigurator.Configure(new Uri(path));
            // Inside the static constructor, GetCurrentMethod's declaring type is Log4NetLogger,
            // so all output goes under that logger name.
            Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        }

        public void Error(string message)
        {
            if (Log.IsErrorEnabled)
            {
                Log.Error(message);
            }
        }

        /// <summary>
        /// message fills placeholder {0} of format, e.g. "Load failed: {0}" with "timeout" gives
        /// "Load failed: timeout"; a format citing {1} throws FormatException because only one
        /// argument is passed.
        /// </summary>
        public void Error(string format, string message)
        {
            if (Log.IsErrorEnabled)
            {
                message = string.Format(format, message);
                Log.Error(message);
            }
        }

        public void Debug(string message)
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug(message);
            }
        }

        public void Debug(string format, string message)
        {
            if (Log.IsDebugEnabled)
            {
                message = string.Format(format, message);
                Log.Debug(message);
            }
        }

        public void Info(string message)
        {
            if (Log.IsInfoEnabled)
            {
                Log.Info(message);
            }
        }

        public void Info(string format, string message)
        {
            if (Log.IsInfoEnabled)
            {
                message = string.Format(format, message);
                Log.Info(message);
            }
        }

        public void Warn(string message)
        {
            if (Log.IsWarnEnabled)
            {
                Log.Warn(message);
            }
        }

        public void Warn(string format, string message)
        {
            if (Log.IsWarnEnabled)
            {
                message = string.Format(format, message);
                Log.Warn(message);
            }
        }

        public void Fatal(string message)
        {
            if (Log.IsFatalEnabled)
            {
                Log.Fatal(message);
            }
        }

        public void Fatal(string format, string message)
        {
            if (Log.IsFatalEnabled)
            {
                message = string.Format(format, message);
                Log.Fatal(message);
            }
        }
    }
}
