// Stand-in for the rest of the application: marks the current project of the context as modified.
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    public class ProjectDirtyService : IProjectDirtyService
    {
        public void SetProjectDirty()
        {
            SoMachineBasicContext.Instance.CurrentProject.IsDirty = true;
        }
    }
}
