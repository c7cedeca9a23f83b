// Stand-in for the rest of the application: OpenFileResult.
namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    public enum OpenFileResult
    {
    }
}
