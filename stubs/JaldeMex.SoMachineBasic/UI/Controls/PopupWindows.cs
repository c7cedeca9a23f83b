// Stand-in for the rest of the application: PopupWindows.
namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    public class PopupWindows : System.Windows.Window
    {
    }
}
