// Stand-in for the rest of the application: the shared application context and current project.
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business
{
    public interface ISoMachineBasicContext
    {
        IApplicationContext ApplicationContext { get; }

        Project CurrentProject { get; }

        bool IsUntrustedDll { get; set; }
    }
}
