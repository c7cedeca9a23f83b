// Stand-in for the rest of the application: ModulePropertiesTreeView, shows the properties tree.
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModulePropertiesTree
{
    public class ModulePropertiesTreeView : UserControl
    {
        public ModulePropertiesTreeView()
        {
            DataContext = Presenter;
            Content = ViewBuilder.Tree("ItemsList");
        }

        public PropertiesTreePresenter Presenter { get; } = new PropertiesTreePresenter();
    }
}
