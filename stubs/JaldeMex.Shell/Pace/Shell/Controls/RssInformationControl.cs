// Stand-in for the maker's frameworks: RssInformationControl, the news panel of the start page.
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    public class RssInformationControl : UserControl
    {
    }
}
