// Stand-in for the rest of the application: StatusBarViewModel.
namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main
{
    public class StatusBarViewModel
    {
    }
}
