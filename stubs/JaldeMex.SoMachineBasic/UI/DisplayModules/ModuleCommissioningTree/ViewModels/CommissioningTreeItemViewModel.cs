// Stand-in for the rest of the application: CommissioningTreeItemViewModel, an item of the commissioning tree.
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Commissioning;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioningTree.ViewModels
{
    public class CommissioningTreeItemViewModel : TreeItemViewModel
    {
        public CommissioningTreeItemType Type { get; set; }

        public List<CommissioningTreeItemViewModel> Children { get; } = new List<CommissioningTreeItemViewModel>();
    }
}
