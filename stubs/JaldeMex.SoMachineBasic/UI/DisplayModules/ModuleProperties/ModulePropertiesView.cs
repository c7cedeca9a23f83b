// Stand-in for the rest of the application: ModulePropertiesView, shows and edits the project properties.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties
{
    public class ModulePropertiesView : UserControl
    {
        public ModulePropertiesView()
        {
            DataContext = Presenter;
            var reference = new TextBox { MinWidth = 120, Margin = new Thickness(4) };
            reference.SetBinding(TextBox.TextProperty, new Binding("ControllerReference") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            var apply = new Button { Content = LocalizationResources.lblOk, MinWidth = 80, Margin = new Thickness(4), Command = Presenter.ApplyCommand };
            var cancel = new Button { Content = LocalizationResources.lblCancel, MinWidth = 80, Margin = new Thickness(4), Command = Presenter.CancelCommand };
            Content = new StackPanel
            {
                Children =
                {
                    ViewBuilder.Label("Project.FullName"),
                    reference,
                    new StackPanel { Orientation = Orientation.Horizontal, Children = { apply, cancel } }
                }
            };
        }

        public PropertiesPresenter Presenter { get; } = new PropertiesPresenter();

        public void AskApplyChanges()
        {
            if (Presenter.ApplyCommand.CanExecute(null))
            {
                var apply = MessageBox.Show("Apply the changes of the properties?", "Properties", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
                (apply ? Presenter.ApplyCommand : Presenter.CancelCommand).Execute(null);
            }
        }
    }
}
