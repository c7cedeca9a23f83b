// Stand-in for the rest of the application: TraceView, shows the samples of its TraceViewModel with an export button.
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Trace
{
    public class TraceView : UserControl
    {
        public TraceView()
        {
            var samples = new ListBox { MinHeight = 100 };
            samples.SetBinding(ItemsControl.ItemsSourceProperty, "Samples");
            var export = new Button { Content = LocalizationResources.lblSave, HorizontalAlignment = HorizontalAlignment.Right, MinWidth = 80, Margin = new Thickness(4) };
            export.SetBinding(Button.CommandProperty, "ShowExportDataCommand");
            DockPanel.SetDock(export, Dock.Bottom);
            Content = new DockPanel { Children = { export, samples } };
        }
    }
}
