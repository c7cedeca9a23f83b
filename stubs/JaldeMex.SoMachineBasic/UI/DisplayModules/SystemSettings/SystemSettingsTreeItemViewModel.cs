// Stand-in for the rest of the application: SystemSettingsTreeItemViewModel, an item of the system settings tree.
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.SystemSettings
{
    public class SystemSettingsTreeItemViewModel : TreeItemViewModel
    {
        public SystemSettingsTreeItemType Type { get; set; }
    }
}
