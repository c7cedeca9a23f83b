// Stand-in for the rest of the application: ModuleCommissioningTreeView, shows the commissioning tree.
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioningTree
{
    public class ModuleCommissioningTreeView : UserControl
    {
        public ModuleCommissioningTreeView()
        {
            DataContext = Presenter;
            Content = ViewBuilder.Tree("ItemsList");
        }

        public CommissioningTreePresenter Presenter { get; } = new CommissioningTreePresenter();
    }
}
