// Stand-in for the rest of the application: ProjectSavedEventArgs.
namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main
{
    public class ProjectSavedEventArgs : System.EventArgs
    {
    }
}
