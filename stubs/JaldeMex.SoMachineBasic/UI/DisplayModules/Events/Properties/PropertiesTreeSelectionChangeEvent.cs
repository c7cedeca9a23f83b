// Stand-in for the rest of the application: PropertiesTreeSelectionChangeEvent, published through PresenterHelper.
using JaldeMex.Automation.SoMachineBasic.UI.Presenters;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Properties
{
    public class PropertiesTreeSelectionChangeEvent : PresenterEvent<PropertiesTreeSelectionChangeEventArgs>
    {
    }
}
