// Stand-in for the rest of the application: gives named loggers writing to a log file beside the program, or to Trace.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log
{
    public static class LoggerManager
    {
        private static readonly object Sync = new object();
        private static readonly Dictionary<string, ILogger> Loggers = new Dictionary<string, ILogger>();

        public static ILogger Get(string name)
        {
            lock (Sync)
            {
                ILogger logger;
                if (!Loggers.TryGetValue(name, out logger))
                {
                    logger = new Logger(name);
                    Loggers.Add(name, logger);
                }

                return logger;
            }
        }

        private static void Write(string level, string name, string format, object[] args)
        {
            var message = args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args);
            var line = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} {1,-5} {2}: {3}", DateTime.Now, level, name, message);
            lock (Sync)
            {
                try
                {
                    File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SoMachineBasic.log"), line + Environment.NewLine);
                }
                catch (Exception)
                {
                    Trace.WriteLine(line);
                }
            }
        }

        private sealed class Logger : ILogger
        {
            private readonly string _name;

            public Logger(string name)
            {
                _name = name;
            }

            public void LogDebug(string format, params object[] args)
            {
                Write("DEBUG", _name, format, args);
            }

            public void LogInfo(string format, params object[] args)
            {
                Write("INFO", _name, format, args);
            }

            public void LogWarn(string format, params object[] args)
            {
                Write("WARN", _name, format, args);
            }

            public void LogError(string format, params object[] args)
            {
                Write("ERROR", _name, format, args);
            }
        }
    }
}
