// Stand-in for the rest of the application: WatchList, a named list of watched addresses.
namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring
{
    public class WatchList
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
