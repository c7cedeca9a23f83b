// Stand-in for the rest of the application: LocalizationResources.
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources
{
    public class LocalizationResources
    {
    }
}
