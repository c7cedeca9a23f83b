// Stand-in for Xceed.Wpf.DataGrid: the grid control, here a plain WPF data grid.
namespace Xceed.Wpf.DataGrid
{
    public class DataGridControl : System.Windows.Controls.DataGrid
    {
    }
}
