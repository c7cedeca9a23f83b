// Stand-in for the rest of the application: HardwareTreeItemViewModel.
namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree.ViewModel
{
    public class HardwareTreeItemViewModel
    {
    }
}
