// Stand-in for the rest of the application: TreeItemViewModel, the base of the tree items: name, help section and selection.
using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common
{
    public abstract class TreeItemViewModel : INotifyPropertyChanged
    {
        private bool _isSelected;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; set; }

        public string HelpSection { get; set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
            }
        }
    }
}
