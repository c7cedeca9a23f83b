/*
 * Holds process-wide static values open to the whole assembly; GatewayDuplexCallBack reads SmbId
 * with each gateway call and CorrelationId with the open and create notifications.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.MainApplication
{
    internal static class GlobalSettings
    {
        internal static Guid SoMachineOneLauncherId
        {
            get;
            set;
        }

        internal static Guid SmbId
        {
            get;
            set;
        }

        internal static Guid CorrelationId
        {
            get;
            set;
        }

        internal static string FileFullPath
        {
            get;
            set;
        }

        internal static string DeviceType
        {
            get;
            set;
        }

        internal static string MainApplicationDirectory
        {
            get;
            set;
        }
    }
}
