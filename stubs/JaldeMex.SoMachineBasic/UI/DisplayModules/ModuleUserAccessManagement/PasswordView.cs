// Stand-in for the rest of the application: PasswordView, asks a password until it is right or the user cancels.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleAskPassword;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleUserAccessManagement
{
    public class PasswordView : UserControl
    {
        private PasswordView(PasswordType type, Func<string, bool> verifyPassword, PopupWindows popup)
        {
            var password = new PasswordBox { Margin = new Thickness(4) };
            var error = new TextBlock { Foreground = Brushes.Red, Margin = new Thickness(4) };
            var ok = ViewBuilder.Button(LocalizationResources.lblOk, () =>
            {
                if (verifyPassword(password.Password))
                {
                    popup.DialogResult = true;
                }
                else
                {
                    error.Text = "Wrong password";
                    password.Clear();
                }
            });
            ok.IsDefault = true;
            var cancel = ViewBuilder.Button(LocalizationResources.lblCancel, () => popup.DialogResult = false);
            Content = new StackPanel
            {
                Children =
                {
                    new TextBlock { Text = type + " password:", Margin = new Thickness(4) },
                    password,
                    error,
                    new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Children = { ok, cancel } }
                }
            };
            Loaded += (s, e) => password.Focus();
        }

        // True once the user gives a password verifyPassword accepts; false when cancelled.
        public static bool AskPassword(PasswordType type, Func<string, bool> verifyPassword)
        {
            var popup = new PopupWindows { Title = type + " password", Width = 350, SizeToContent = SizeToContent.Height, WindowStyle = WindowStyle.None, ResizeMode = ResizeMode.NoResize, WindowStartupLocation = WindowStartupLocation.CenterScreen };
            popup.PopupContent = new PasswordView(type, verifyPassword, popup);
            return popup.ShowDialog() == true;
        }
    }
}
