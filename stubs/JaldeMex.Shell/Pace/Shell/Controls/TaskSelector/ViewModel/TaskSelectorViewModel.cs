// Stand-in for the maker's frameworks: the tasks of an objective; SelectedTask follows the current item of their default view.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskSelector.ViewModel
{
    public class TaskSelectorViewModel : ITaskSelectorViewModel, INotifyPropertyChanged, IDisposable
    {
        private readonly ICollectionView _view;
        private TaskViewModel _selectedTask;

        public TaskSelectorViewModel(IUserObjective objective)
        {
            AvailableTasks = objective.Tasks.Select(t => new TaskViewModel(t)).ToList();
            _view = CollectionViewSource.GetDefaultView(AvailableTasks);
            _view.CurrentChanged += OnCurrentChanged;
            _selectedTask = _view.CurrentItem as TaskViewModel;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IList<TaskViewModel> AvailableTasks { get; private set; }

        public TaskViewModel SelectedTask
        {
            get { return _selectedTask; }
        }

        public void Dispose()
        {
            _view.CurrentChanged -= OnCurrentChanged;
        }

        private void OnCurrentChanged(object sender, EventArgs e)
        {
            _selectedTask = _view.CurrentItem as TaskViewModel;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SelectedTask"));
        }
    }
}
