// Stand-in for the rest of the application: ProjectDescriptor.
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCompareProjects
{
    public class ProjectDescriptor
    {
    }
}
