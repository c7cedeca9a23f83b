// Stand-in for the maker's frameworks: TaskChangingCancellableRoutedEventArgs.
namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskSelector.ViewModel
{
    public class TaskChangingCancellableRoutedEventArgs : System.Windows.RoutedEventArgs
    {
    }
}
