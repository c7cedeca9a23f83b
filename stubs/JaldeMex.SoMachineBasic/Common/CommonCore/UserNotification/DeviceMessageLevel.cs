// Stand-in for the rest of the application: the severity of a report message.
namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    public enum DeviceMessageLevel
    {
        Information,
        Warning,
        Error
    }
}
