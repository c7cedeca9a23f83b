// Stand-in for the rest of the application: runs an action on the WPF application's dispatcher thread.
using System;
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    public static class AsyncHelper
    {
        // synchronous: wait for the action to end (at most timeoutMilliseconds when above 0).
        public static void ExecuteActionInMainThread(Action action, bool synchronous = false, int timeoutMilliseconds = 0)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else if (synchronous)
            {
                dispatcher.Invoke(action, TimeSpan.FromMilliseconds(timeoutMilliseconds > 0 ? timeoutMilliseconds : -1));
            }
            else
            {
                dispatcher.BeginInvoke(action);
            }
        }
    }
}
