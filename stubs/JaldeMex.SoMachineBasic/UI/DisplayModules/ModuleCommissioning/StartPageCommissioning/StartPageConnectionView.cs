// Stand-in for the rest of the application: StartPageConnectionView, the start page's connection panel.
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.StartPageCommissioning;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.StartPageCommissioning
{
    public class StartPageConnectionView : UserControl
    {
        public StartPageConnectionView(IStartPageCommissioningView view, MainPresenter presenter)
        {
        }
    }
}
