// Stand-in for the rest of the application: ClipboardListenerService.
namespace JaldeMex.Automation.SoMachineBasic.Business.Services
{
    public class ClipboardListenerService
    {
    }
}
