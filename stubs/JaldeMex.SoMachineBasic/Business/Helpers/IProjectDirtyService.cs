// Stand-in for the rest of the application: IProjectDirtyService.
namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    public interface IProjectDirtyService
    {
    }
}
