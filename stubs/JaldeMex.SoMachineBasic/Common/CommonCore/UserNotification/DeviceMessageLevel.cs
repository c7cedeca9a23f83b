// Stand-in for the rest of the application: DeviceMessageLevel.
namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    public enum DeviceMessageLevel
    {
    }
}
