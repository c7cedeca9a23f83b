// Stand-in for the rest of the application: CurrentConfigurationItemChangeEvent, published through PresenterHelper.
using JaldeMex.Automation.SoMachineBasic.UI.Presenters;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree
{
    public class CurrentConfigurationItemChangeEvent : PresenterEvent<CurrentConfigurationItemChangeEventArgs>
    {
    }
}
