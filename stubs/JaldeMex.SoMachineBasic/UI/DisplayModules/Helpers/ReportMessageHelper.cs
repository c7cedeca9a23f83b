// Stand-in for the rest of the application: ReportMessageHelper, shows report messages in a small dialog with OK, optional Save/Cancel and a "remember my choice" box.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers
{
    public static class ReportMessageHelper
    {
        public static void ShowReportMessages(IEnumerable<ReportMessage> messages, Window owner, string reportName, bool allowSave)
        {
            ShowReportMessagesWithConfirmationAndRemember(messages, owner, reportName, allowSave, false, true, false, false);
        }

        // Item1: the user pressed OK; Item2: the user ticked "remember my choice".
        public static Tuple<bool, bool> ShowReportMessagesWithConfirmationAndRemember(IEnumerable<ReportMessage> messages, Window owner, string title, bool allowSave, bool askConfirmation, bool showLevel, bool showRemember, bool topmost)
        {
            var lines = messages.Select(m => showLevel ? m.Level + ": " + m.Message : m.Message).ToList();
            var dialog = new Window { Title = title, Width = 500, SizeToContent = SizeToContent.Height, Topmost = topmost, ResizeMode = ResizeMode.NoResize };
            dialog.WindowStartupLocation = owner != null && owner.IsVisible ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen;
            if (owner != null && owner.IsVisible)
            {
                dialog.Owner = owner;
            }

            var remember = new CheckBox { Content = LocalizationResources.lblRememberMyChoice, Margin = new Thickness(10), Visibility = showRemember ? Visibility.Visible : Visibility.Collapsed };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(10) };
            if (allowSave)
            {
                buttons.Children.Add(CreateButton(LocalizationResources.lblSave, () => SaveReport(title, lines)));
            }

            buttons.Children.Add(CreateButton(LocalizationResources.lblOk, () => dialog.DialogResult = true));
            if (askConfirmation)
            {
                buttons.Children.Add(CreateButton(LocalizationResources.lblCancel, () => dialog.DialogResult = false));
            }

            var list = new ListBox { ItemsSource = lines, MaxHeight = 300, Margin = new Thickness(10) };
            dialog.Content = new StackPanel { Children = { list, remember, buttons } };
            var confirmed = dialog.ShowDialog() == true;
            return Tuple.Create(confirmed, remember.IsChecked == true);
        }

        private static Button CreateButton(string caption, Action click)
        {
            var button = new Button { Content = caption, MinWidth = 80, Margin = new Thickness(5, 0, 0, 0) };
            button.Click += (s, e) => click();
            return button;
        }

        private static void SaveReport(string title, IEnumerable<string> lines)
        {
            var dialog = new SaveFileDialog { FileName = title, DefaultExt = ".txt", Filter = "Text|*.txt" };
            if (dialog.ShowDialog() == true)
            {
                File.WriteAllLines(dialog.FileName, lines);
            }
        }
    }
}
