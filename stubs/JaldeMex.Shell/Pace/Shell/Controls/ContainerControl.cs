// Stand-in for the maker's frameworks: shows the views of the selected task side by side, each in its element wrapper.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    public class ContainerControl : ContentControl
    {
        private readonly DockPanel _panel = new DockPanel();
        private readonly Dictionary<IUserView, ContainerElementViewControl> _elements = new Dictionary<IUserView, ContainerElementViewControl>();
        private IUserTask _selectedTask;

        public ContainerControl()
        {
            Content = _panel;
        }

        public IUserTask SelectedTask
        {
            get { return _selectedTask; }
            set
            {
                _selectedTask = value;
                _panel.Children.Clear();
                if (value != null)
                {
                    foreach (var view in value.AvailableViews.Where(v => v.Module != null))
                    {
                        ContainerElementViewControl element;
                        if (!_elements.TryGetValue(view, out element))
                        {
                            element = new ContainerElementViewControl(value, view);
                            _elements[view] = element;
                        }

                        DockPanel.SetDock(element, Dock.Left);
                        _panel.Children.Add(element);
                    }
                }
            }
        }

        public void SetTasks(IEnumerable<IUserTask> tasks)
        {
            var list = tasks.ToList();
            if (!list.Contains(SelectedTask))
            {
                SelectedTask = list.FirstOrDefault();
            }
        }
    }
}
