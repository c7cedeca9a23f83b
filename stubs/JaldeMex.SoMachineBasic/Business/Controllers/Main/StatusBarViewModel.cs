// Stand-in for the rest of the application: StatusBarViewModel, the status line of the shell: connection, simulator and controller state, the running operation and the untrusted-module warning, each change of the application context told on.
using System.ComponentModel;
using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main
{
    public class StatusBarViewModel : INotifyPropertyChanged
    {
        public StatusBarViewModel()
        {
            Context.ApplicationContext.PropertyChanged += (s, e) => OnPropertyChanged();
            Context.PropertyChanged += (s, e) => OnPropertyChanged();
            Context.CurrentProject.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(Project.HardwareConfiguration))
                {
                    FollowController();
                }
            };
            FollowController();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        // Connection, simulator and, once the project is downloaded, controller state.
        public string ControllerStatus
        {
            get
            {
                var context = Context.ApplicationContext;
                return (context.IsConnected ? "Connected" : "Disconnected") + (context.IsSimuLaunched ? " - Simulator" : string.Empty)
                    + (context.ConnectedAndSync ? " - " + Context.CurrentProject.HardwareConfiguration.Plc.Cpu.State : string.Empty);
            }
        }

        // The running operation and its progress; empty while none runs.
        public string OperationStatus
        {
            get
            {
                var context = Context.ApplicationContext;
                return context.HasProgressStatus ? string.Format(CultureInfo.CurrentCulture, "{0} {1:0}%", context.ProgressLibelle, context.ProgressValue) : string.Empty;
            }
        }

        // The warning while a loaded module failed its signature check; empty otherwise.
        public string UntrustedDllWarning
        {
            get { return Context.IsUntrustedDll ? LocalizationResources.labelDllNotTrusted : string.Empty; }
        }

        private static SoMachineBasicContext Context
        {
            get { return SoMachineBasicContext.Instance; }
        }

        // New, open and upload give the project another controller, whose run state is followed from then on.
        private void FollowController()
        {
            Context.CurrentProject.HardwareConfiguration.Plc.Cpu.PropertyChanged += (s, e) => OnPropertyChanged();
            OnPropertyChanged();
        }

        // Every property follows the context, so all of them are told at each change.
        private void OnPropertyChanged()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }
    }
}
