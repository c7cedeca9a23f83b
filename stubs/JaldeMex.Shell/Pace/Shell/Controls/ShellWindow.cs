// Stand-in for the maker's frameworks: the shell's main window base class.
namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    public class ShellWindow : System.Windows.Window
    {
        // Enables the controls of the window (its content) again.
        public void EnableShellWindowControls()
        {
            var content = Content as System.Windows.UIElement;
            if (content != null)
            {
                content.IsEnabled = true;
            }
        }
    }
}
