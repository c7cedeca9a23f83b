// Stand-in for the rest of the application: CommissioningTreePresenter, the items of the commissioning tree.
using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Commissioning;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioningTree.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioningTree
{
    public class CommissioningTreePresenter
    {
        public CommissioningTreePresenter()
        {
            var root = new CommissioningTreeItemViewModel { Type = CommissioningTreeItemType.Root, Name = "Commissioning", HelpSection = "Commissioning" };
            root.Children.Add(new CommissioningTreeItemViewModel { Type = CommissioningTreeItemType.Connect, Name = "Connect", HelpSection = "CommissioningConnect" });
            ItemsList.Add(root);
        }

        public ObservableCollection<CommissioningTreeItemViewModel> ItemsList { get; } = new ObservableCollection<CommissioningTreeItemViewModel>();

        public CommissioningTreeItemViewModel SelectedItem { get; set; }
    }
}
