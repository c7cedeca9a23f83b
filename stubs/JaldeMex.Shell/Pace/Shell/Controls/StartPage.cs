// Stand-in for the maker's frameworks: StartPage, the start page showing the options view, the recent files and the installed components.
using System.Collections.Generic;
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    public class StartPage : ContentControl
    {
        private readonly ContentControl _options = new ContentControl();
        private readonly ListBox _recentFiles = new ListBox();
        private readonly ListBox _components = new ListBox { DisplayMemberPath = "Name" };

        public StartPage()
        {
            var panel = new StackPanel();
            panel.Children.Add(_options);
            panel.Children.Add(_recentFiles);
            panel.Children.Add(_components);
            Content = panel;
        }

        public Eula Eula { get; set; }

        public bool CanClose { get; set; }

        public object Options
        {
            get { return _options.Content; }
            set { _options.Content = value; }
        }

        public IEnumerable<string> RecentFiles
        {
            get { return (IEnumerable<string>)_recentFiles.ItemsSource; }
            set { _recentFiles.ItemsSource = value; }
        }

        public IEnumerable<Component> Components
        {
            get { return (IEnumerable<Component>)_components.ItemsSource; }
            set { _components.ItemsSource = value; }
        }
    }
}
