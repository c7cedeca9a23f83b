// Stand-in for the rest of the application: QuestionResponses.
namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    public enum QuestionResponses
    {
    }
}
