// Stand-in for the rest of the application: WatchListHelper, the tab whose watch values are monitored.
namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common
{
    public class WatchListHelper
    {
        public static WatchListHelper Instance { get; } = new WatchListHelper();

        public ApplicationTab MonitoredTab { get; private set; }

        public bool IsMonitoring { get; private set; }

        // The watch values of this tab are read from the controller while monitoring is true.
        public void MonitorTab(ApplicationTab tab, bool monitoring = true)
        {
            MonitoredTab = tab;
            IsMonitoring = monitoring;
        }
    }
}
