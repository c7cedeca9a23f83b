// Stand-in for the rest of the application: WatchListViewModel, a watch list and its items.
using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring
{
    public class WatchListViewModel
    {
        public WatchListViewModel(WatchList entity)
        {
            Entity = entity;
        }

        public WatchList Entity { get; private set; }

        public bool IsSelected { get; set; }

        public ObservableCollection<WatchListItemViewModel> WatchListItemsViewModel { get; } = new ObservableCollection<WatchListItemViewModel>();
    }
}
