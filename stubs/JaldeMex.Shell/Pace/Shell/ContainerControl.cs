// Stand-in for the maker's shell container control: shows the view of the selected task.
using System.Collections.Generic;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    public class ContainerControl : ContentControl
    {
        private UserTask _selectedTask;

        public IList<UserTask> Tasks { get; private set; } = new List<UserTask>();

        public UserTask SelectedTask
        {
            get { return _selectedTask; }
            set
            {
                _selectedTask = value;
                Content = value == null ? null : value.View;
            }
        }

        public void SetTasks(IEnumerable<UserTask> tasks)
        {
            Tasks = new List<UserTask>(tasks);
        }
    }
}
