// Stand-in for the rest of the application: shows message and question dialogs (the shell toolkit's message dialog, or a MessageBox for three answers).
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls
{
    public static class DialogBoxHelper
    {
        public static void Display(string message, string title, InformationLevel level)
        {
            MessageDialogBox.ShowDialog(title, message, null, ToIcon(level), DialogButtons.OK, Owner());
        }

        // Shows the message above the given content (e.g. check boxes read after the dialog closes).
        public static void Display(UIElement content, string title, string message, InformationLevel level)
        {
            var panel = new StackPanel();
            panel.Children.Add(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap });
            panel.Children.Add(content);
            MessageDialogBox.ShowDialog(title, panel, null, ToIcon(level), DialogButtons.OK, Owner());
        }

        // Offers Yes/No, with Cancel when asked; closing the dialog answers Cancel when offered, else No.
        public static QuestionResponses Ask(string message, string title, QuestionResponses possibleResponses, Window owner)
        {
            var withCancel = (possibleResponses & QuestionResponses.Cancel) != 0;
            var result = MessageBox.Show(owner, message, title, withCancel ? MessageBoxButton.YesNoCancel : MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                return QuestionResponses.Yes;
            }

            return result == MessageBoxResult.No || !withCancel ? QuestionResponses.No : QuestionResponses.Cancel;
        }

        private static DialogIcon ToIcon(InformationLevel level)
        {
            switch (level)
            {
                case InformationLevel.Warning:
                    return DialogIcon.Warning;
                case InformationLevel.Error:
                    return DialogIcon.Error;
                case InformationLevel.Question:
                    return DialogIcon.Question;
                default:
                    return DialogIcon.Information;
            }
        }

        private static Window Owner()
        {
            var main = Application.Current?.MainWindow;
            return main != null && main.IsLoaded ? main : null;
        }
    }
}
