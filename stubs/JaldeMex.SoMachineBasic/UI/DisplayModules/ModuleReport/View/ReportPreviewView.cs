// Stand-in for the rest of the application: ReportPreviewView.
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.View
{
    public class ReportPreviewView : System.Windows.Window
    {
    }
}
