// Stand-in for the rest of the application: ConnectionModeUserControl, the connection panel of the commissioning tab with its versioning password.
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection
{
    public class ConnectionModeUserControl : UserControl
    {
        public ConnectionModeUserControl()
        {
            Content = new PasswordBox();
        }

        public ConnectionPresenter ConnectionPresenter
        {
            get { return ConnectionPresenter.Instance; }
        }
    }
}
