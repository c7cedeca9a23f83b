// Stand-in for the rest of the application: ModuleCommissioningView, shows the connection state with connect and disconnect buttons.
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning
{
    public class ModuleCommissioningView : UserControl
    {
        public ModuleCommissioningView()
        {
            DataContext = ConnectionPresenter.Instance;
            var connect = new Button { Content = "Connect", MinWidth = 80, Margin = new Thickness(4) };
            connect.SetBinding(Button.CommandProperty, "MainController.CallConnectAndCompileCommand");
            var disconnect = new Button { Content = "Disconnect", MinWidth = 80, Margin = new Thickness(4) };
            disconnect.SetBinding(Button.CommandProperty, "MainController.CallDisconnectCommand");
            Content = new StackPanel
            {
                Children =
                {
                    new StackPanel { Orientation = Orientation.Horizontal, Children = { new TextBlock { Text = "Connected:", Margin = new Thickness(4) }, ViewBuilder.Label("ApplicationContext.IsConnected") } },
                    new StackPanel { Orientation = Orientation.Horizontal, Children = { new TextBlock { Text = "Simulator:", Margin = new Thickness(4) }, ViewBuilder.Label("ApplicationContext.IsSimuLaunched") } },
                    new StackPanel { Orientation = Orientation.Horizontal, Children = { connect, disconnect } }
                }
            };
        }
    }
}
