// Stand-in for the rest of the application: ModuleHardwareTree, shows the hardware tree.
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleHardwareTree
{
    public class ModuleHardwareTree : UserControl
    {
        public ModuleHardwareTree()
        {
            DataContext = Presenter;
            Content = ViewBuilder.Tree("ItemsList");
        }

        public HardwareTreePresenter Presenter { get; } = new HardwareTreePresenter();
    }
}
