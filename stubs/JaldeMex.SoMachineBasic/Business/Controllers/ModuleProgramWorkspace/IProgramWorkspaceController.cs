// Stand-in for the rest of the application: IProgramWorkspaceController.
namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    public interface IProgramWorkspaceController
    {
    }
}
