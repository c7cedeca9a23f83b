// Stand-in for the maker's frameworks: one task as shown by the task selector (its tab shows the task name).
using JaldeMex.CustomerSoftware.Pace.Shell.Model;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskSelector.ViewModel
{
    public class TaskViewModel
    {
        public TaskViewModel(IUserTask task)
        {
            Task = task;
        }

        public IUserTask Task { get; private set; }

        public string Id
        {
            get { return Task.Id; }
        }

        public bool IsDisplayed { get; set; } = true;

        public override string ToString()
        {
            return Task.Name;
        }
    }
}
