// Stand-in for an outside package: DataGridControl.
namespace Xceed.Wpf.DataGrid
{
    public class DataGridControl : System.Windows.Controls.ItemsControl
    {
    }
}
