// Stand-in for the rest of the application: PouView, the ladder rung editor: edits the address of the selected rung element and asks about online changes.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls
{
    public class PouView : UserControl, IRungView
    {
        public PouView()
        {
            var rung = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>().GetSelectedRungController();
            rung.AttachedView = this;
            var address = new TextBox { MinWidth = 120, Margin = new Thickness(4) };
            address.SetBinding(TextBox.TextProperty, new Binding("SelectedAddress") { Source = rung, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            Content = new StackPanel { Orientation = Orientation.Horizontal, Children = { new TextBlock { Text = "Rung element address:", Margin = new Thickness(4) }, address } };
        }

        public bool ConfirmSendOnlineChanges()
        {
            return MessageBox.Show("Send the online changes of the rung to the controller?", "Online changes", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }

        public bool ConfirmLostChanges(bool disconnecting)
        {
            var message = disconnecting ? "The online changes of the rung are lost on disconnection. Continue?" : "Discard the online changes of the rung?";
            return MessageBox.Show(message, "Online changes", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes;
        }
    }
}
