// Stand-in for the rest of the application: DisplayTreeItemViewModel.
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels
{
    public class DisplayTreeItemViewModel
    {
    }
}
