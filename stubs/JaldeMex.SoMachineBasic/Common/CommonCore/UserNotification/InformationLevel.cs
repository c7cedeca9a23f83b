// Stand-in for the rest of the application: the kind of a message dialog.
namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    public enum InformationLevel
    {
        Information,
        Warning,
        Error,
        Question,
        Task
    }
}
