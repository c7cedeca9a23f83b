// Stand-in for the rest of the application: the outcome of saving a project file.
namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    public enum SaveProjectResult
    {
        Successful,
        AccessDenied,
        ReadOnly,
        Busy
    }
}
