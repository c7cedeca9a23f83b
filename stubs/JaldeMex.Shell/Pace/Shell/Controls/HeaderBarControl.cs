// Stand-in for the maker's frameworks: HeaderBarControl, the window's header bar and its OpenStartPage command.
using System.Windows.Controls;
using System.Windows.Input;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    public class HeaderBarControl : ContentControl
    {
        public static readonly RoutedCommand OpenStartPage = new RoutedCommand("OpenStartPage", typeof(HeaderBarControl));
    }
}
