// Stand-in for the maker's signature platform: describes the calling product and names the log file the service writes to.
using System;

namespace JaldeMex.Platform.DigitalSignatures
{
    public class ClientEnvironmentInfo
    {
        /// <param name="productName">Product name, written at the start of each log line.</param>
        /// <param name="productVersion">Product version, recorded.</param>
        /// <param name="isInteractive">Flag the caller passes; its meaning is not shown by the caller, so it is only recorded.</param>
        /// <param name="environmentVersion">Second version the caller passes; recorded.</param>
        /// <param name="eventLogSourceName">Event log source of the caller; recorded (this stand-in writes a file, not the event log).</param>
        /// <param name="logFileName">Gives the log file name; a relative name is put in the program folder.</param>
        public ClientEnvironmentInfo(string productName, Version productVersion, bool isInteractive, Version environmentVersion, string eventLogSourceName, Func<string> logFileName)
        {
            ProductName = productName ?? string.Empty;
            ProductVersion = productVersion;
            IsInteractive = isInteractive;
            EnvironmentVersion = environmentVersion;
            EventLogSourceName = eventLogSourceName;
            LogFileName = logFileName;
        }

        public string ProductName { get; }
        public Version ProductVersion { get; }
        public bool IsInteractive { get; }
        public Version EnvironmentVersion { get; }
        public string EventLogSourceName { get; }
        public Func<string> LogFileName { get; }
    }
}
