// Stand-in for the rest of the application: ProjectProtection.
namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    public class ProjectProtection
    {
    }
}
