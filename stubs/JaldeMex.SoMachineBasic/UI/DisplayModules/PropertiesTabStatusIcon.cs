// Stand-in for the rest of the application: PropertiesTabStatusIcon, marks the properties tab while a global property is invalid (data context: MainPresenter).
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules
{
    public class PropertiesTabStatusIcon : TextBlock
    {
        public PropertiesTabStatusIcon()
        {
            ViewBuilder.MakeStatusIcon(this, "ApplicationContext.GlobalPropertiesStatus", GlobalPropertiesStatus.Valid);
        }
    }
}
