// Stand-in for the rest of the application: WatchListController, the selected watch list, watched object and trace settings.
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring
{
    public class WatchListController
    {
        public WatchListController()
        {
            SelectedWatchList = new WatchListViewModel(new WatchList { Id = 1, Name = "WatchList1" });
            TraceTimeBase = 100;
        }

        public IApplicationContext ApplicationContext
        {
            get { return SoMachineBasicContext.Instance.ApplicationContext; }
        }

        public WatchListViewModel SelectedWatchList { get; set; }

        public WatchListItemViewModel SelectedWatchedObject { get; set; }

        public bool IsTracing { get; set; }

        // Sampling period of a trace, in milliseconds.
        public int TraceTimeBase { get; set; }
    }
}
