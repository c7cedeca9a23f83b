// Stand-in for the maker's frameworks: the task selector's view model before an objective is set (no tasks).
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskSelector.ViewModel;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel
{
    public class DefaultTaskViewModel : ITaskSelectorViewModel
    {
        public IList<TaskViewModel> AvailableTasks { get; } = new List<TaskViewModel>();

        public TaskViewModel SelectedTask
        {
            get { return null; }
        }
    }
}
