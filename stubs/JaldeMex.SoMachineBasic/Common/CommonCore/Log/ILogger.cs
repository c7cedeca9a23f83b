// Stand-in for the rest of the application: a named logger writing formatted lines.
namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log
{
    public interface ILogger
    {
        void LogDebug(string format, params object[] args);

        void LogInfo(string format, params object[] args);

        void LogWarn(string format, params object[] args);

        void LogError(string format, params object[] args);
    }
}
