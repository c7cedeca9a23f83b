// Stand-in for the rest of the application: PropertiesTreeItemViewModel, an item of the properties tree.
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Properties;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModulePropertiesTree.ViewModels
{
    public class PropertiesTreeItemViewModel : TreeItemViewModel
    {
        public PropertiesTreeItemType Type { get; set; }
    }
}
