// Stand-in for the rest of the application: ApplicationTab.
namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common
{
    public enum ApplicationTab
    {
        Properties,
        Hardware,
        Program,
        Display,
        Commissioning
    }
}
