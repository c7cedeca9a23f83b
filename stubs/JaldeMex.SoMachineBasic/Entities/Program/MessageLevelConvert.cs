// Stand-in for the rest of the application: MessageLevelConvert.
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    public class MessageLevelConvert
    {
    }
}
