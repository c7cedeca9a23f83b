// Stand-in for the rest of the application: the single application context (register this Instance in the container).
using JaldeMex.Automation.SoMachineBasic.Business;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    public sealed class SoMachineBasicContext : ISoMachineBasicContext
    {
        private SoMachineBasicContext()
        {
        }

        public static SoMachineBasicContext Instance { get; } = new SoMachineBasicContext();

        public IApplicationContext ApplicationContext { get; } = new ApplicationContext();

        // One project object for the whole session: new, open and close change its content.
        public Project CurrentProject { get; } = new Project();

        public bool IsUntrustedDll { get; set; }
    }
}
