// Stand-in for the maker's frameworks: LicenseAgreementControl, the licence panel of the start page.
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    public class LicenseAgreementControl : UserControl
    {
    }
}
