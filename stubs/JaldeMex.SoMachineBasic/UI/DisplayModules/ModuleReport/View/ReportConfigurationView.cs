// Stand-in for the rest of the application: ReportConfigurationView, the print settings of the report.
using System;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.View
{
    public class ReportConfigurationView : UserControl, IDisposable
    {
        private readonly CheckBox _includeExtensions = new CheckBox { Content = "Include the extension modules", Margin = new Thickness(8) };

        public ReportConfigurationView()
        {
            _includeExtensions.IsChecked = ReportPreviewPresenter.IncludeExtensions;
            Content = _includeExtensions;
        }

        // The configuration is kept when the view is released.
        public void Dispose()
        {
            ReportPreviewPresenter.IncludeExtensions = _includeExtensions.IsChecked == true;
        }
    }
}
