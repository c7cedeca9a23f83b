// Stand-in for the rest of the application: DisplayPageTreeView, shows the display pages of its DisplayPageListPresenter.
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList
{
    public class DisplayPageTreeView : UserControl
    {
        public DisplayPageTreeView()
        {
            DataContext = new DisplayPageListPresenter();
            Content = ViewBuilder.Tree("ItemsList");
        }
    }
}
