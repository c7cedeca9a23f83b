// Stand-in for the rest of the application: IDataConfigurationViewModel, a grid row showing a controller object.
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    public interface IDataConfigurationViewModel
    {
        MappedObject BaseObject { get; }
    }
}
