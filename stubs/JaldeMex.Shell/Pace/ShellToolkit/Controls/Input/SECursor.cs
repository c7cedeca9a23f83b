// Stand-in for the maker's frameworks: SECursor.
namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input
{
    public class SECursor
    {
    }
}
