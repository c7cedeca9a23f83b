// Stand-in for the maker's frameworks: a small modal window showing a message (text or any content) and buttons; returns the button clicked.
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox
{
    public static class MessageDialogBox
    {
        // Closing the window without a button answers like the last button (OK, Cancel or No).
        public static DialogButtonResult ShowDialog(string title, object message, string details, DialogIcon icon, DialogButtons buttons, Window owner = null)
        {
            var results = buttons == DialogButtons.OKCANCEL ? new[] { DialogButtonResult.OK, DialogButtonResult.Cancel }
                : buttons == DialogButtons.YESNO ? new[] { DialogButtonResult.ButtonYes, DialogButtonResult.ButtonNo }
                : new[] { DialogButtonResult.OK };
            var answer = results[results.Length - 1];
            var window = new Window
            {
                Title = title,
                Owner = owner,
                WindowStartupLocation = owner != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                MinWidth = 300,
                MaxWidth = 700
            };

            var buttonPanel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 12, 0, 0) };
            foreach (var result in results)
            {
                var value = result;
                var button = new Button
                {
                    Content = value.ToString().Replace("Button", string.Empty),
                    MinWidth = 75,
                    Margin = new Thickness(6, 0, 0, 0),
                    IsDefault = value == results[0],
                    IsCancel = value == answer
                };
                button.Click += (s, e) =>
                {
                    answer = value;
                    window.Close();
                };
                buttonPanel.Children.Add(button);
            }

            var panel = new DockPanel { Margin = new Thickness(12) };
            DockPanel.SetDock(buttonPanel, Dock.Bottom);
            panel.Children.Add(buttonPanel);
            if (!string.IsNullOrEmpty(details))
            {
                var expander = new Expander { Header = "Details", Content = new TextBox { Text = details, IsReadOnly = true, TextWrapping = TextWrapping.Wrap } };
                DockPanel.SetDock(expander, Dock.Bottom);
                panel.Children.Add(expander);
            }

            if (icon != DialogIcon.None)
            {
                var glyph = new TextBlock { Text = icon == DialogIcon.Information ? "i" : icon == DialogIcon.Question ? "?" : icon == DialogIcon.Warning ? "!" : "X", FontSize = 28, FontWeight = FontWeights.Bold, Margin = new Thickness(0, 0, 12, 0) };
                DockPanel.SetDock(glyph, Dock.Left);
                panel.Children.Add(glyph);
            }

            panel.Children.Add(message is string ? new TextBlock { Text = (string)message, TextWrapping = TextWrapping.Wrap } : (UIElement)new ContentControl { Content = message });
            window.Content = panel;
            window.ShowDialog();
            return answer;
        }
    }
}
