// Stand-in for the maker's frameworks: TaskViewModel.
namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskSelector.ViewModel
{
    public class TaskViewModel
    {
    }
}
