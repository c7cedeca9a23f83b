// Stand-in for the rest of the application: HelpSubscriptionHelper.
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers
{
    public class HelpSubscriptionHelper
    {
    }
}
