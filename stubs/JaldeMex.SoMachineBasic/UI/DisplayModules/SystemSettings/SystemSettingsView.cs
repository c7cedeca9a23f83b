// Stand-in for the rest of the application: SystemSettingsView, the system settings in a popup: the library verification level.
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.SystemSettings
{
    public class SystemSettingsView : UserControl
    {
        // Edits the verification level of the libraries in the user settings.
        public SystemSettingsView(PopupWindows popup)
        {
            var items = new[] { new SystemSettingsTreeItemViewModel { Name = "Library verification", HelpSection = "SystemSettingsDllVerifier", IsSelected = true } };
            var tree = ViewBuilder.Tree(".");
            tree.DataContext = items;
            var level = new ComboBox { ItemsSource = new[] { "Silent", "Advisory", "Error" }, SelectedItem = UserSettings.Instance.DllVerifierLevel, MinWidth = 120, Margin = new Thickness(4) };
            var ok = ViewBuilder.Button(LocalizationResources.lblOk, () =>
            {
                UserSettings.Instance.DllVerifierLevel = (string)level.SelectedItem;
                UserDataHelper.SaveUserSettings();
                popup.Close();
            });
            var cancel = ViewBuilder.Button(LocalizationResources.lblCancel, popup.Close);
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Children = { ok, cancel } };
            DockPanel.SetDock(buttons, Dock.Bottom);
            DockPanel.SetDock(tree, Dock.Left);
            Content = new DockPanel { Children = { buttons, tree, new StackPanel { Children = { new TextBlock { Text = items[0].Name, Margin = new Thickness(4) }, level } } } };
        }
    }
}
