// Stand-in for the maker's frameworks: ITaskSelectorViewModel.
namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskSelector.ViewModel
{
    public interface ITaskSelectorViewModel
    {
    }
}
