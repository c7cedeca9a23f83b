// Stand-in for the rest of the application: WatchListItemViewModel, one watched address.
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring
{
    public class WatchListItemViewModel : IDataConfigurationViewModel
    {
        public WatchListItemViewModel(MappedObject baseObject)
        {
            BaseObject = baseObject;
        }

        public MappedObject BaseObject { get; private set; }

        public bool IsTraced { get; set; }

        // Last value read from the controller; empty while not monitored.
        public string Value { get; set; }
    }
}
