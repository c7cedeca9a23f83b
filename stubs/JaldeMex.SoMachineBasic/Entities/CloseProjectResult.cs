// Stand-in for the rest of the application: the outcome of closing the project.
namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    public enum CloseProjectResult
    {
        Successful,
        Busy
    }
}
