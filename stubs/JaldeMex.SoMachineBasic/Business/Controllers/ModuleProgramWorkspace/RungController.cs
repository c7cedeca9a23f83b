// Stand-in for the rest of the application: RungController, the edited ladder rung and its online changes.
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    public class RungController : INotifyPropertyChanged
    {
        private string _selectedAddress;

        public event PropertyChangedEventHandler PropertyChanged;

        public IRungView AttachedView { get; set; }

        public bool HasOnlineChanges { get; set; }

        // Address of the selected ladder element; editing it while connected is an online change.
        public string SelectedAddress
        {
            get { return _selectedAddress; }
            set
            {
                _selectedAddress = value;
                HasOnlineChanges = SoMachineBasicContext.Instance.ApplicationContext.ConnectedAndSync;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedAddress)));
            }
        }
    }
}
