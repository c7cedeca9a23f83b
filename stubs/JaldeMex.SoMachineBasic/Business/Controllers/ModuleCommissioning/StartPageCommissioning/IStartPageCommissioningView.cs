// Stand-in for the rest of the application: IStartPageCommissioningView.
namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.StartPageCommissioning
{
    public interface IStartPageCommissioningView
    {
    }
}
