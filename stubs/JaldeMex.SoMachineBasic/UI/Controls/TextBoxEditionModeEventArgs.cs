// Stand-in for the rest of the application: TextBoxEditionModeEventArgs.
namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    public class TextBoxEditionModeEventArgs : System.EventArgs
    {
    }
}
