// Stand-in for the maker's frameworks: what the task selector binds to (the tasks and the selected one).
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskSelector.ViewModel
{
    public interface ITaskSelectorViewModel
    {
        IList<TaskViewModel> AvailableTasks { get; }

        TaskViewModel SelectedTask { get; }
    }
}
