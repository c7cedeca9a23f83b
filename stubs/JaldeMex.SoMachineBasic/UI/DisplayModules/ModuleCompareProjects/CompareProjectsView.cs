// Stand-in for the rest of the application: CompareProjectsView, shows two projects side by side with their differences.
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCompareProjects
{
    public class CompareProjectsView : UserControl
    {
        private CompareProjectsView(ProjectDescriptor project1, string label1, ProjectDescriptor project2, string label2)
        {
            var grid = new UniformGrid { Columns = 2 };
            grid.Children.Add(Column(project1, label1, project2));
            grid.Children.Add(Column(project2, label2, project1));
            Content = grid;
        }

        // Shows both projects side by side; lines missing from the other project are marked "*".
        public static void ShowComparison(ProjectDescriptor project1, string label1, ProjectDescriptor project2, string label2)
        {
            new Window { Title = project1.Name + " / " + project2.Name, Width = 700, Height = 450, Content = new CompareProjectsView(project1, label1, project2, label2) }.ShowDialog();
        }

        private static UIElement Column(ProjectDescriptor project, string label, ProjectDescriptor other)
        {
            var header = new TextBlock { Text = label + ": " + project.Name, FontWeight = FontWeights.Bold, Margin = new Thickness(4) };
            DockPanel.SetDock(header, Dock.Top);
            var lines = project.Items.Select(i => (other.Items.Contains(i) ? "  " : "* ") + i).ToList();
            return new DockPanel { Children = { header, new ListBox { ItemsSource = lines } } };
        }
    }
}
