// Stand-in for the rest of the application: StartPageConnectionView, the start page's connection panel; its button opens the connection view.
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.StartPageCommissioning;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.StartPageCommissioning
{
    public class StartPageConnectionView : UserControl
    {
        public StartPageConnectionView(IStartPageCommissioningView view, MainPresenter presenter)
        {
            var connect = new Button { Content = "Connect to a controller" };
            connect.Click += (s, e) => presenter.AttachedView.NavigateToConnectionView();
            Content = connect;
        }
    }
}
