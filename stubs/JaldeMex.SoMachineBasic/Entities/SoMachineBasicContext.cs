// Stand-in for the rest of the application: the single application context (register this Instance in the container).
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Business;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    public sealed class SoMachineBasicContext : ISoMachineBasicContext, INotifyPropertyChanged
    {
        private bool _isUntrustedDll;

        private SoMachineBasicContext()
        {
        }

        public static SoMachineBasicContext Instance { get; } = new SoMachineBasicContext();

        public IApplicationContext ApplicationContext { get; } = new ApplicationContext();

        // One project object for the whole session: new, open and close change its content.
        public Project CurrentProject { get; } = new Project();

        public event PropertyChangedEventHandler PropertyChanged;

        // Set when a loaded module fails its signature check; the status line shows it.
        public bool IsUntrustedDll
        {
            get { return _isUntrustedDll; }
            set
            {
                _isUntrustedDll = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsUntrustedDll)));
            }
        }
    }
}
