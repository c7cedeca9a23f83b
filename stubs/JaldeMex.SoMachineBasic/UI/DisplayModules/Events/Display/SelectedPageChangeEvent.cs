// Stand-in for the rest of the application: SelectedPageChangeEvent, published through PresenterHelper.
using JaldeMex.Automation.SoMachineBasic.UI.Presenters;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display
{
    public class SelectedPageChangeEvent : PresenterEvent<SelectedPageChangeEventArgs>
    {
    }
}
