// Stand-in for the rest of the application: lets any object log under its type's name.
namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log
{
    public static class LoggerExtensions
    {
        public static void LogWarn(this object source, string format, params object[] args)
        {
            LoggerManager.Get(source.GetType().Name).LogWarn(format, args);
        }
    }
}
