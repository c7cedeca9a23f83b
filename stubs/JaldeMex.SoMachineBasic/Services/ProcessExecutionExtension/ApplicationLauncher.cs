// Stand-in for the rest of the application: brings a program instance's main window forward.
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;

namespace JaldeMex.Automation.SoMachineBasic.Services.ProcessExecutionExtension
{
    public class ApplicationLauncher
    {
        private const int RestoreWindow = 9;

        private readonly ILogger _logger = LoggerManager.Get("ApplicationLauncher");

        // Restores and activates the window when the process is alive and the handle is its main window.
        public bool ShowWindow(Process process, Guid smbId, int handle)
        {
            process.Refresh();
            var shown = !process.HasExited && handle != 0 && process.MainWindowHandle.ToInt32() == handle;
            if (shown)
            {
                var window = new IntPtr(handle);
                ShowWindowAsync(window, RestoreWindow);
                shown = SetForegroundWindow(window);
            }
            _logger.LogInfo("Show SMB {0} (process {1}, window {2}): {3}", smbId, process.Id, handle, shown);
            return shown;
        }

        [DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr window, int command);

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr window);
    }
}
