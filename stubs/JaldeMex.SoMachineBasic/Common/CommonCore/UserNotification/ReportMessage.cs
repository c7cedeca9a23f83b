// Stand-in for the rest of the application: ReportMessage.
namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    public class ReportMessage
    {
    }
}
