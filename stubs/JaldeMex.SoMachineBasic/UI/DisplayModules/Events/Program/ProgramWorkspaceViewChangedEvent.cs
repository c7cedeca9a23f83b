// Stand-in for the rest of the application: ProgramWorkspaceViewChangedEvent, published through PresenterHelper.
using JaldeMex.Automation.SoMachineBasic.UI.Presenters;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program
{
    public class ProgramWorkspaceViewChangedEvent : PresenterEvent<ProgramTreeSelectionChangeEventArgs>
    {
    }
}
