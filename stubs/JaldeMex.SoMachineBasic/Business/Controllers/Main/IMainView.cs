// Stand-in for the rest of the application: IMainView.
namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main
{
    public interface IMainView
    {
    }
}
