// Stand-in for the rest of the application: MainPresenter.
namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main
{
    public class MainPresenter
    {
    }
}
