// Stand-in for the rest of the application: ModuleDisplay, shows the display page last selected.
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    public class ModuleDisplay : UserControl
    {
        public ModuleDisplay()
        {
            var page = new TextBlock { Margin = new Thickness(8) };
            Content = page;
            PresenterHelper.GetEvent<SelectedPageChangeEvent>().Subscribe(e => page.Text = e.OwnerType.ToString());
        }
    }
}
