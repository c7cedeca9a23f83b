// Stand-in for the rest of the application: IProgramWorkspaceController, the rung and watch list controllers of the program workspace.
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    public interface IProgramWorkspaceController
    {
        WatchListController WatchListController { get; }

        RungController GetSelectedRungController();
    }
}
