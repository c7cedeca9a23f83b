namespace JaldeMex.Automation.SoMachineBasic.MainApplication.Shell
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Threading;
    using JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskSelector.ViewModel;
    using JaldeMex.CustomerSoftware.Pace.Shell.Model;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

    /// <summary>
    /// Control that displays the available tasks of an objective and manages the task selection.
    /// </summary>
    public partial class ShellTaskSelectorControl : UserControl, IDisposable
    {
        /// <summary>
        /// Selected task changed routed event.
        /// </summary>
        public static readonly RoutedEvent SelectedTaskChangedEvent = EventManager.RegisterRoutedEvent("SelectedTaskChanged", RoutingStrategy.Bubble, typeof(EventHandler<RoutedEventArgs>), typeof(ShellTaskSelectorControl));

        /// <summary>
        /// Selected task changing routed event.
        /// </summary>
        public static readonly RoutedEvent SelectedTaskChangingEvent = EventManager.RegisterRoutedEvent("SelectedTaskChanging", RoutingStrategy.Bubble, typeof(EventHandler<TaskChangingCancellableRoutedEventArgs>), typeof(ShellTaskSelectorControl));

        /// <summary>
        /// Mode changed routed event.
        /// </summary>
        public static readonly RoutedEvent ModeChangedEvent = EventManager.RegisterRoutedEvent("ModeChanged", RoutingStrategy.Bubble, typeof(EventHandler<RoutedEventArgs>), typeof(ShellTaskSelectorControl));

        /// <summary>
        /// Task selector view model.
        /// </summary>
        private ITaskSelectorViewModel _taskSelectorViewModel;
        /// <summary>
        /// Collection view of the available tasks.
        /// </summary>
        private ICollectionView _availableTasksCollectionView;
        /// <summary>
        /// Whether the control has been disposed.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Last cancelled task.
        /// </summary>
        private TaskViewModel _cancelledTask;

        /// <summary>
        /// Selected task changed event.
        /// </summary>
        public event EventHandler<RoutedEventArgs> SelectedTaskChanged
        {
            add { this.AddHandler(SelectedTaskChangedEvent, value); }
            remove { this.RemoveHandler(SelectedTaskChangedEvent, value); }
        }

        /// <summary>
        /// Selected task changing event.
        /// </summary>
        public event EventHandler<TaskChangingCancellableRoutedEventArgs> SelectedTaskChanging
        {
            add { this.AddHandler(SelectedTaskChangingEvent, value); }
            remove { this.RemoveHandler(SelectedTaskChangingEvent, value); }
        }

        /// <summary>
        /// Mode changed event.
        /// </summary>
        public event EventHandler<RoutedEventArgs> ModeChanged
        {
            add { this.AddHandler(ModeChangedEvent, value); }
            remove { this.RemoveHandler(ModeChangedEvent, value); }
        }

        /// <summary>
        /// Objective dependency property.
        /// </summary>
        public static readonly DependencyProperty ObjectiveProperty = DependencyProperty.Register("Objective", typeof(IUserObjective), typeof(ShellTaskSelectorControl), new FrameworkPropertyMetadata(null));
        
        /// <summary>
        /// Gets or sets the objective whose tasks are displayed.
        /// </summary>
        public IUserObjective Objective
        {
            get
            {
                IUserObjective result = (IUserObjective)this.GetValue(ObjectiveProperty);
                return result;
            }
            set
            {
                this.SetValue(ObjectiveProperty, value);
            }
        }

        /// <summary>
        /// Force a task to be selected directly into tabControlAvailableTasks.SelectionChanged.
        /// This is useful when we need to generate a task's module within the same atomic action on dispatcher.
        /// </summary>
        public static bool ForceSelectTaskSynchronously { get; set; }

        /// <summary>
        /// Currently selected task.
        /// </summary>
        public IUserTask TaskSelected
        {
            get
            {
                // Null when no view model is set, as after disposal, or when no task is selected.
                if (this._taskSelectorViewModel != null && this._taskSelectorViewModel.SelectedTask != null)
                {
                    return this._taskSelectorViewModel.SelectedTask.Task;
                }
                else
                {
                    return null;
                }
            }
        }

        // Last selected available task position.
        private int _lastTaskPosition = -1;

        /// <summary>
        /// The default initializing constructor.
        /// </summary>
        public ShellTaskSelectorControl()
        {
            // The placeholder view model is the DataContext until an objective is set.
            this._taskSelectorViewModel = new DefaultTaskViewModel();
            this.DataContext = this._taskSelectorViewModel;

            this.InitializeComponent();
            // Subscribed after InitializeComponent, which creates the tab control.
            tabControlAvailableTasks.SelectionChanged += OnAvailableTasksSelectionChanged;
        }

        ~ShellTaskSelectorControl()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Makes the specified task selected. If task is null then current selected task will be select none.
        /// </summary>
        /// <param name="task">The task to select.</param>
        /// <returns>True if task was successfully precessed; otherwise, False.</returns>
        public bool SelectTask(IUserTask task)
        {
            bool result = false;

            // The view is fetched again on each call because replacing the DataContext swaps the
            // bound task list. No list gives a null view, and the method then returns false.
            this._availableTasksCollectionView = CollectionViewSource.GetDefaultView(this.tabControlAvailableTasks.ItemsSource);
            if (this._availableTasksCollectionView != null)
            {
                // Only an item whose Task equals the given task is selected. If none matches,
                // nothing moves and the result is false.
                TaskViewModel selectedTask = (from t in this.tabControlAvailableTasks.ItemsSource.Cast<TaskViewModel>() where t.Task == task select t).FirstOrDefault();
                if (selectedTask != null)
                {
                    // Here the move and the focusing both finish before this method returns. This
                    // lets the caller build the task's module in the same dispatcher step.
                    if (ForceSelectTaskSynchronously)
                    {
                        // Select item
                        this.tabControlAvailableTasks.Dispatcher.Invoke((Action)(() =>
                        {
                            this._availableTasksCollectionView.MoveCurrentTo(selectedTask);
                            DispatcherOperationCompleted(this, EventArgs.Empty);
                        }));
                    }
                    else
                    {
                        // Select item and wait when task will reinitialized all resources related to lazy-loading modules. 
                        DispatcherOperation operation = this.tabControlAvailableTasks.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, (Action)(() =>
                        {
                            this._availableTasksCollectionView.MoveCurrentTo(selectedTask);
                        }));

                        operation.Completed += DispatcherOperationCompleted;
                    }

                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Property changed method callback.
        /// </summary>
        /// <param name="e">Dependency event arguments.</param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property.Name == "Objective")
            {
                IUserObjective objective = e.NewValue as IUserObjective;
                // A null objective keeps the current view model and tabs.
                if (objective != null)
                {
                    // The old view model is unhooked before it is replaced, so its later
                    // SelectedTask changes no longer reach this control.
                    ITaskSelectorViewModel taskSelectorViewModelTemp = this._taskSelectorViewModel;
                    if (taskSelectorViewModelTemp != null)
                    {
                        TaskSelectorViewModel taskModel = taskSelectorViewModelTemp as TaskSelectorViewModel;
                        if (taskModel != null)
                        {
                            taskModel.PropertyChanged -= OnViewModelPropertyChanged;
                        }
                    }
                    // Setting the DataContext rebinds the tab strip to this objective's tasks.
                    this._taskSelectorViewModel = new TaskSelectorViewModel(objective);
                    this.DataContext = this._taskSelectorViewModel;
                    ((TaskSelectorViewModel)this._taskSelectorViewModel).PropertyChanged += OnViewModelPropertyChanged;

                }
            }
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            TaskSelectorViewModel args = sender as TaskSelectorViewModel;
            if (args != null)
            {
                // A view-model selection is pushed into the tab strip. A null selection is ignored
                // and leaves the current tab.
                if (e.PropertyName == "SelectedTask" && args.SelectedTask != null)
                {
                    SelectTask(args.SelectedTask.Task);
                }
            }
        }

        /// <summary>
        /// This method is to handle the event when available task changed.
        /// </summary>
        /// <param name="sender">This value could be null.</param>
        /// <param name="e">All events that are associated with the Selector and ListBox classes are internally raised as routed events which use the bubbling strategy.</param>
        private void OnAvailableTasksSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A selection inside a task's content bubbles up here too; only the tab strip's own counts.
            if (e.OriginalSource != sender)
            {
                return;
            }

            this._availableTasksCollectionView = CollectionViewSource.GetDefaultView(this.tabControlAvailableTasks.ItemsSource);
            // With IsSynchronizedWithCurrentItem set, the view's current item already follows the
            // new tab, so this is the task being switched to.
            TaskViewModel newTask = this._availableTasksCollectionView.CurrentItem as TaskViewModel;
            if (e.RemovedItems.Count > 0)
            {
                // Event was generated due changing of AvailableTasks items and so need raise at event.
                TaskViewModel oldTask = e.RemovedItems[0] as TaskViewModel;
                if (oldTask != null)
                {
                    // If cancelled task an undone due Shell singal about finish of data writung.
                    if (this._cancelledTask != null)
                    {
                        // The restore queued on refusal moves the selection from the refused task
                        // back to the old one, which raises this handler again with the refused
                        // task as the removed item. Clearing the marker and returning keeps that
                        // move from asking listeners a second time or raising SelectedTaskChanged.
                        if (this._cancelledTask == oldTask)
                        {
                            this._cancelledTask = null;
                            return;
                        }
                    }

                    TaskChangingCancellableRoutedEventArgs args = new TaskChangingCancellableRoutedEventArgs(SelectedTaskChangingEvent, oldTask, newTask);
                    this.RaiseEvent(args);

                    // Cancel change task.
                    if (args.Cancel)
                    {
                        // Remember the refused task so the restoring move can be recognised when
                        // it comes back through this handler.
                        this._cancelledTask = newTask;

                        // Return to previous task.
                        tabControlAvailableTasks.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, (Action)(() =>
                        {
                            this._availableTasksCollectionView.MoveCurrentTo(oldTask);
                        }));

                        return;
                    }
                    else
                    {
                        // The change was accepted, but the tab strip can be left with nothing
                        // selected. In that case the last saved position becomes the fallback.
                        if (this.tabControlAvailableTasks.SelectedItem == null)
                        {
                            // TAG:ISSUE F4EC0D3E-C9B2-4f81-9775-955EAB5422F9
                            // If no task was selected and value of _lastTaskPosition less than zero or greater than items count then we set _lastTaskPosition to zero.
                            int position = Math.Max(0, this._lastTaskPosition);
                            // Positions outside the current items fall back to the first tab. For
                            // example, -1 becomes 0, 3 with two items becomes 0, and 1 with three
                            // items stays 1.
                            if (this._lastTaskPosition < 0 || this._lastTaskPosition >= tabControlAvailableTasks.Items.Count)
                            {
                                position = 0;
                            }

                            // TAG:ISSUE F4EC0D3E-C9B2-4f81-9775-955EAB5422F9
                            // In some case task still has not been selected then we need select previous task.
                            this.tabControlAvailableTasks.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, (Action)(() =>
                            {
                                // Checked again because a selection may have been made before this
                                // queued call runs.
                                if (this.tabControlAvailableTasks.SelectedItem == null)
                                {
                                    this._availableTasksCollectionView.MoveCurrentToPosition(position);
                                }
                            }));

                            // When task change was canceled and restore previous last task. Generateinforming user canceled to change.
                            if (SelectedTaskChangedEvent != null)
                            {
                                // The selected task was restored
                                this.RaiseEvent(new RoutedEventArgs(SelectedTaskChangedEvent));
                            }
                        }
                        else
                        {
                            // Save last available task position. We need this value below
                            this._lastTaskPosition = this._availableTasksCollectionView.CurrentPosition;

                            // Create args and generate events informing user changed selected task.
                            if (SelectedTaskChangedEvent != null)
                            {
                                this.RaiseEvent(new RoutedEventArgs(SelectedTaskChangedEvent));
                            }
                        }
                    }
                }
            }
            else if (SelectedTaskChangedEvent != null)
            {
                this.RaiseEvent(new RoutedEventArgs(SelectedTaskChangedEvent));
            }
        }

        /// <summary>
        /// The handler to set the first available control in a module as focused.
        /// </summary>
        /// <param name="sender">This value could be null.</param>
        /// <param name="e"> The System.EventArgs object containing the event data. In this case, the value is System.EventArgs.Empty. </param>
        private void DispatcherOperationCompleted(object sender, EventArgs e)
        {
            // The task is looked up through the view model's current selection, not through the
            // item that was asked for.
            TaskViewModel item = (from t in this.tabControlAvailableTasks.ItemsSource.Cast<TaskViewModel>() where t.Task == TaskSelected select t).FirstOrDefault();
            if (item != null && item.Task != null && item.Task.AvailableViews.Count > 0 && item.Task.AvailableViews[0].Module != null)
            {
                // Focus fails on an element that is not focusable, so focusability is switched on
                // first. Only the first available view's module gets focus.
                item.Task.AvailableViews[0].Module.Focusable = true;
                item.Task.AvailableViews[0].Module.Focus();
            }
        }

        /// <summary>
        /// The entry point for the finalization code.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // Finalization is skipped once an explicit Dispose has run.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The actual finalization code.
        /// </summary>
        /// <param name="disposing">true, to dispose managed objects as well; otherwise, false.</param>
        private void Dispose(bool disposing)
        {
            // The flag makes repeated calls do nothing. On the finalizer path only the flag is set
            // and the view model is left alone.
            if (!this._disposed)
            {
                if (disposing)
                {
                    if (this._taskSelectorViewModel != null)
                    {
                        // Dispose task selector view model
                        if (this._taskSelectorViewModel is TaskSelectorViewModel)
                        {
                            ((TaskSelectorViewModel)this._taskSelectorViewModel).Dispose();
                            this._taskSelectorViewModel = null;
                        }
                    }
                }

                this._disposed = true;
            }
        }
    }
}
