// Stand-in for the rest of the application: ModuleProgramWorkspaceView, shows the program workspace: selected view, rung editor and watch list.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Xceed.Wpf.DataGrid;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    public class ModuleProgramWorkspaceView : UserControl
    {
        public ModuleProgramWorkspaceView()
        {
            DataContext = Presenter;
            var watchList = new DataGridControl { AutoGenerateColumns = false, CanUserAddRows = false, MinHeight = 80 };
            watchList.Columns.Add(new DataGridTextColumn { Header = "Address", Binding = new Binding("BaseObject.Address"), IsReadOnly = true });
            watchList.Columns.Add(new DataGridCheckBoxColumn { Header = "Traced", Binding = new Binding("IsTraced") });
            watchList.Columns.Add(new DataGridTextColumn { Header = "Value", Binding = new Binding("Value"), IsReadOnly = true });
            watchList.SetBinding(ItemsControl.ItemsSourceProperty, "WatchListController.SelectedWatchList.WatchListItemsViewModel");
            watchList.SetBinding(Selector.SelectedItemProperty, new Binding("WatchListController.SelectedWatchedObject") { Mode = BindingMode.TwoWay });
            watchList.SelectionChanged += (s, e) => Presenter.WatchListController.SelectedWatchList.IsSelected = true;
            var newAddress = new TextBox { MinWidth = 120, Margin = new Thickness(4) };
            var add = ViewBuilder.Button("+", () =>
            {
                if (!string.IsNullOrWhiteSpace(newAddress.Text))
                {
                    Presenter.WatchListController.SelectedWatchList.WatchListItemsViewModel.Add(new WatchListItemViewModel(new MappedObject(newAddress.Text.Trim())) { IsTraced = true });
                    newAddress.Clear();
                }
            });
            var crossReference = new StackPanel { Orientation = Orientation.Horizontal, Children = { ViewBuilder.Label("SelectedType"), ViewBuilder.Label("CrossReferenceAddress") } };
            Content = new StackPanel
            {
                Children =
                {
                    crossReference,
                    new PouView(),
                    new StackPanel { Orientation = Orientation.Horizontal, Children = { newAddress, add } },
                    watchList
                }
            };
        }

        public ProgramWorkspacePresenter Presenter { get; } = new ProgramWorkspacePresenter();

        public void AskApplyMappingChanges()
        {
            if (Presenter.Dirty)
            {
                var apply = MessageBox.Show("Apply the changes of the program?", "Program", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
                (apply ? Presenter.ApplyAllCommand : Presenter.CancelAllCommand).Execute(null);
            }
        }
    }
}
