// Stand-in for the rest of the application: ICommonView.
namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView
{
    public interface ICommonView
    {
    }
}
