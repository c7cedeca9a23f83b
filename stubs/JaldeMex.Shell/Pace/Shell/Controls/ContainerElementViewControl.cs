// Stand-in for the maker's frameworks: the container's wrapper around one view; with HideOnLoaded it follows the view's layout state.
using System.Windows;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    public class ContainerElementViewControl : ContentControl
    {
        private readonly IUserTask _task;
        private readonly IUserView _view;
        private bool _hideOnLoaded;

        public ContainerElementViewControl(IUserTask task, IUserView view)
        {
            _task = task;
            _view = view;
            Content = view.Module;
            Loaded += (s, e) => ApplyLayoutState();
        }

        // When set, the wrapper is collapsed once loaded if the task layout marks its view Hidden.
        public bool HideOnLoaded
        {
            get { return _hideOnLoaded; }
            set
            {
                _hideOnLoaded = value;
                if (IsLoaded)
                {
                    ApplyLayoutState();
                }
            }
        }

        private void ApplyLayoutState()
        {
            if (_hideOnLoaded)
            {
                Visibility = _task.Layout.GetState(_view) == ItemState.Hidden ? Visibility.Collapsed : Visibility.Visible;
            }
        }
    }
}
