// Stand-in for the maker's frameworks: ShellWindow.
namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    public class ShellWindow : System.Windows.Window
    {
    }
}
