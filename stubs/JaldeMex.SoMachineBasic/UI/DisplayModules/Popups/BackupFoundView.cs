// Stand-in for the rest of the application: BackupFoundView, lists the backups of its BackupFoundPresenter and lets the user open one.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Popups
{
    public class BackupFoundView : UserControl
    {
        public BackupFoundView(PopupWindows popup)
        {
            var files = new ListBox { DisplayMemberPath = "FullName", Margin = new Thickness(4) };
            files.SetBinding(ItemsControl.ItemsSourceProperty, "Files");
            files.SetBinding(Selector.SelectedItemProperty, new Binding("SelectedFile") { Mode = BindingMode.TwoWay });
            var open = ViewBuilder.Button(LocalizationResources.lblOpen, () =>
            {
                var presenter = (BackupFoundPresenter)DataContext;
                presenter.ToOpen = presenter.SelectedFile;
                popup.Close();
            });
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Children = { open, ViewBuilder.Button(LocalizationResources.lblCancel, popup.Close) } };
            DockPanel.SetDock(buttons, Dock.Bottom);
            Content = new DockPanel { Children = { buttons, files } };
        }
    }
}
