// Stand-in for the rest of the application: HelpSectionEventArgs.
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers
{
    public class HelpSectionEventArgs : System.EventArgs
    {
    }
}
