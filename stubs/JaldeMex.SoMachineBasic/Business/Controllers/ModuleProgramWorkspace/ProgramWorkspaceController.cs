// Stand-in for the rest of the application: ProgramWorkspaceController, holds the edited rung and the watch list (register it as a singleton).
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    public class ProgramWorkspaceController : IProgramWorkspaceController
    {
        private readonly RungController _selectedRungController = new RungController();

        public WatchListController WatchListController { get; } = new WatchListController();

        public RungController GetSelectedRungController()
        {
            return _selectedRungController;
        }
    }
}
