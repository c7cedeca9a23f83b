// Stand-in for the rest of the application: InformationLevel.
namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    public enum InformationLevel
    {
    }
}
