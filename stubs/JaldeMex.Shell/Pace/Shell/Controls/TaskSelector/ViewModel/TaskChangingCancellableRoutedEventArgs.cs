// Stand-in for the maker's frameworks: raised before the selected task changes; Cancel keeps the old task.
using System.Windows;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskSelector.ViewModel
{
    public class TaskChangingCancellableRoutedEventArgs : RoutedEventArgs
    {
        public TaskChangingCancellableRoutedEventArgs(RoutedEvent routedEvent, TaskViewModel oldSelectedTask, TaskViewModel newSelectedTask)
            : base(routedEvent)
        {
            OldSelectedTask = oldSelectedTask;
            NewSelectedTask = newSelectedTask;
        }

        public TaskViewModel OldSelectedTask { get; private set; }

        public TaskViewModel NewSelectedTask { get; private set; }

        public bool Cancel { get; set; }
    }
}
