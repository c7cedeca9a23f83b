// Stand-in for the rest of the application: makes sure the gateway service process runs, starting it from the program folder when needed.
using System;
using System.Diagnostics;
using System.IO;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    public static class GatewayServiceHelper
    {
        private const string GatewayProcessName = "JaldeMex.SoMachineBasic.GatewayStandIn";

        public static bool CheckRunningAndTryToStart()
        {
            var logger = LoggerManager.Get("GatewayServiceHelper");
            if (Process.GetProcessesByName(GatewayProcessName).Length > 0)
            {
                return true;
            }

            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, GatewayProcessName + ".exe");
            if (!File.Exists(exe))
            {
                logger.LogWarn("Gateway service not running and {0} not found", exe);
                return false;
            }

            try
            {
                var process = Process.Start(new ProcessStartInfo(exe) { UseShellExecute = false, CreateNoWindow = true });
                var running = process != null && !process.HasExited;
                logger.LogInfo("Gateway service started from {0}: {1}", exe, running);
                return running;
            }
            catch (Exception e)
            {
                logger.LogError("Cannot start {0}: {1}", exe, e.Message);
                return false;
            }
        }
    }
}
