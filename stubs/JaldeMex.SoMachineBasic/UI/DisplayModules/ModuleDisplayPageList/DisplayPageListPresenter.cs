// Stand-in for the rest of the application: DisplayPageListPresenter, the display pages, selected on SelectedPageChangeEvent.
using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList
{
    public class DisplayPageListPresenter
    {
        public DisplayPageListPresenter()
        {
            ItemsList.Add(new DisplayTreeItemViewModel { Type = ApplicationOwnerType.PageError, Name = "Errors", HelpSection = "DisplayPageError" });
            PresenterHelper.GetEvent<SelectedPageChangeEvent>().Subscribe(e =>
            {
                foreach (var item in ItemsList)
                {
                    item.IsSelected = item.Type == e.OwnerType;
                }
            });
        }

        public ObservableCollection<DisplayTreeItemViewModel> ItemsList { get; } = new ObservableCollection<DisplayTreeItemViewModel>();
    }
}
