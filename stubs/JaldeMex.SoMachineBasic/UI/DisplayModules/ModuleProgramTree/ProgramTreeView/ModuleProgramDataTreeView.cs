// Stand-in for the rest of the application: ModuleProgramDataTreeView, shows the program tree, one tab per TabItemTypeEnum.
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView
{
    public class ModuleProgramDataTreeView : UserControl
    {
        public ModuleProgramDataTreeView()
        {
            DataContext = Presenter;
            var tabs = new TabControl
            {
                Items =
                {
                    new TabItem { Header = TabItemTypeEnum.Operation, Content = ViewBuilder.List("ToolboxItemsList", "SelectedToolboxItem") },
                    new TabItem { Header = TabItemTypeEnum.Management, Content = ViewBuilder.List("ApplicationItemsList", "SelectedApplicationItem") }
                }
            };
            Presenter.PropertyChanged += (s, e) => tabs.SelectedIndex = (int)Presenter.TabItemType;
            Content = tabs;
        }

        public ProgramTreePresenter Presenter { get; } = new ProgramTreePresenter();
    }
}
