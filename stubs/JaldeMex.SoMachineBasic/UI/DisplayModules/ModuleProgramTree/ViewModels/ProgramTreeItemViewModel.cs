// Stand-in for the rest of the application: ProgramTreeItemViewModel.
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels
{
    public class ProgramTreeItemViewModel
    {
    }
}
