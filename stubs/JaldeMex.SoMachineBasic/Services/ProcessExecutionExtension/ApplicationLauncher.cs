// Stand-in for the rest of the application: checks that a program instance can be shown (bringing a window forward is Windows-only and left out).
using System;
using System.Diagnostics;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;

namespace JaldeMex.Automation.SoMachineBasic.Services.ProcessExecutionExtension
{
    public class ApplicationLauncher
    {
        private readonly ILogger _logger = LoggerManager.Get("ApplicationLauncher");

        // True when the process is alive and the given handle is its main window.
        public bool ShowWindow(Process process, Guid smbId, int handle)
        {
            process.Refresh();
            var shown = !process.HasExited && handle != 0 && process.MainWindowHandle.ToInt32() == handle;
            _logger.LogInfo("Show SMB {0} (process {1}, window {2}): {3}", smbId, process.Id, handle, shown);
            return shown;
        }
    }
}
