// Stand-in for the rest of the application: marks the current project as modified.
namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    public interface IProjectDirtyService
    {
        void SetProjectDirty();
    }
}
