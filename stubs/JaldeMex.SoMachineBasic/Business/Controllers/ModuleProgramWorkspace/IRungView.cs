// Stand-in for the rest of the application: IRungView, the view asking the user about the online changes of a rung.
namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    public interface IRungView
    {
        bool ConfirmSendOnlineChanges();

        bool ConfirmLostChanges(bool disconnecting);
    }
}
