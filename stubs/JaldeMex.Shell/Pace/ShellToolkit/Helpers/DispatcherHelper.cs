// Stand-in for the maker's frameworks: lets the current dispatcher run its queue down to a priority.
using System;
using System.Windows.Threading;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers
{
    public static class DispatcherHelper
    {
        public static void WaitForPriority(DispatcherPriority priority)
        {
            Dispatcher.CurrentDispatcher.Invoke(new Action(() => { }), priority);
        }
    }
}
