/*
 * Adapts the application's ILogger, obtained under the name "DllChecker", to the
 * IDigitalSignaturesLogger interface. All five levels report themselves enabled, and the Debug,
 * Info, Warn and Error overloads that take a message forward to the matching ILogger method.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
using JaldeMex.Platform.DigitalSignatures.Common;


namespace JaldeMex.Automation.SoMachineBasic.MainApplication
{
    internal class LoggerWrapper : IDigitalSignaturesLogger
    {
        /// <summary>
        /// Each Is...Enabled property returns true unconditionally, so callers that check them
        /// never skip building a message.
        /// </summary>
        public bool IsDebugEnabled
        {
            get { return true; }
        }

        public bool IsErrorEnabled
        {
            get { return true; }
        }

        public bool IsFatalEnabled
        {
            get { return true; }
        }

        public bool IsInfoEnabled
        {
            get { return true; }
        }

        public bool IsWarnEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// One static logger shared by every LoggerWrapper, fetched when the type is first
        /// initialised.
        /// </summary>
        private static ILogger _logger = LoggerManager.Get("DllChecker");

        public void Debug(object message)
        {
            // The message is an argument to a fixed "{0}" template rather than the template
            // itself, so any braces it contains are not treated as format items.
            _logger.LogDebug("{0}", message);
        }

        public void Debug(object message, Exception exception)
        {
            // Message and exception are joined by one space through the {0} and {1} items.
            _logger.LogDebug("{0} {1}", message, exception);
        }

        public void DebugFormat(string format, params object[] args)
        {
        }

        public void Error(object message)
        {
            _logger.LogError("{0}", message);
        }

        public void Error(object message, Exception exception)
        {
            _logger.LogError("{0} {1}", message, exception);
        }

        public void ErrorFormat(string format, params object[] args)
        {
        }

        public void Fatal(object message)
        {
        }

        public void Fatal(object message, Exception exception)
        {
        }

        public void FatalFormat(string format, params object[] args)
        {
        }

        public void Info(object message)
        {
            _logger.LogInfo("{0}", message);
        }

        public void Info(object message, Exception exception)
        {
            _logger.LogInfo("{0} {1}", message, exception);
        }

        public void InfoFormat(string format, params object[] args)
        {
        }

        public void Warn(object message)
        {
            _logger.LogWarn("{0}", message);
        }

        public void Warn(object message, Exception exception)
        {
            _logger.LogWarn("{0} {1}", message, exception);
        }

        public void WarnFormat(string format, params object[] args)
        {
        }
    }
}
