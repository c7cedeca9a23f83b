// Stand-in for the rest of the application: StatusBarViewModel, the status line of the shell: connection, simulator and progress.
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main
{
    public class StatusBarViewModel
    {
        // The status line shown by the shell status controls.
        public override string ToString()
        {
            var context = SoMachineBasicContext.Instance.ApplicationContext;
            return (context.IsConnected ? "Connected" : "Disconnected") + (context.IsSimuLaunched ? " - Simulator" : string.Empty) + (context.HasProgressStatus ? " - " + context.ProgressLibelle : string.Empty);
        }
    }
}
