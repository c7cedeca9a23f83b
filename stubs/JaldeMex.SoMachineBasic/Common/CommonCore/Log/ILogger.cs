// Stand-in for the rest of the application: ILogger.
namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log
{
    public interface ILogger
    {
    }
}
