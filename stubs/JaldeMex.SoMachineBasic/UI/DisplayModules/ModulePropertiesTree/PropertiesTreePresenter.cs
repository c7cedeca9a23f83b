// Stand-in for the rest of the application: PropertiesTreePresenter, the items of the properties tree, selected on PropertiesTreeSelectionChangeEvent.
using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Properties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModulePropertiesTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModulePropertiesTree
{
    public class PropertiesTreePresenter
    {
        public PropertiesTreePresenter()
        {
            ItemsList.Add(new PropertiesTreeItemViewModel { Type = PropertiesTreeItemType.PropertyProjectProtectionSettings, Name = "Project protection", HelpSection = "PropertiesProjectProtection" });
            ItemsList.Add(new PropertiesTreeItemViewModel { Type = PropertiesTreeItemType.PropertyApplicationProtection, Name = "Application protection", HelpSection = "PropertiesApplicationProtection" });
            PresenterHelper.GetEvent<PropertiesTreeSelectionChangeEvent>().Subscribe(e =>
            {
                foreach (var item in ItemsList)
                {
                    item.IsSelected = item.Type == e.PropertiesTreeItemType;
                }
            });
        }

        public ObservableCollection<PropertiesTreeItemViewModel> ItemsList { get; } = new ObservableCollection<PropertiesTreeItemViewModel>();
    }
}
