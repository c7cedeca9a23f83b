// Stand-in for the rest of the application: ReportPreviewView, previews and prints the report of ReportPreviewPresenter; one at a time.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.View
{
    public class ReportPreviewView : UserControl, IDisposable
    {
        public static readonly object Lock = new object();

        public ReportPreviewView(bool isBom)
        {
            AlreadyCreated = true;
            DataContext = new ReportPreviewPresenter(isBom);
            var lines = new ListBox { Background = Brushes.White };
            lines.SetBinding(ItemsControl.ItemsSourceProperty, "Lines");
            var print = ViewBuilder.Button("Print", () =>
            {
                var dialog = new PrintDialog();
                if (dialog.ShowDialog() == true)
                {
                    dialog.PrintVisual(lines, isBom ? "Bill of materials" : "Project report");
                }
            });
            print.HorizontalAlignment = HorizontalAlignment.Right;
            DockPanel.SetDock(print, Dock.Bottom);
            Content = new DockPanel { Children = { print, lines } };
        }

        // True while a preview exists (until it is disposed).
        public static bool AlreadyCreated { get; private set; }

        public void Dispose()
        {
            AlreadyCreated = false;
        }
    }
}
