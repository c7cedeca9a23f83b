// Stand-in for the rest of the application: ProgramTreePresenter, the program tree (toolbox and application items); selecting an item shows it in the program workspace.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Behaviors;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    public class ProgramTreePresenter : INotifyPropertyChanged
    {
        private TabItemTypeEnum _tabItemType;
        private ProgramTreeItemViewModel _selectedToolboxItem;
        private ProgramTreeItemViewModel _selectedApplicationItem;

        public ProgramTreePresenter()
        {
            ToolboxItemsList.Add(new ProgramTreeItemViewModel { Type = ProgramTreeItemType.ReportData, Name = "Messages", HelpSection = "ProgramReport" });
            ToolboxItemsList.Add(new ProgramTreeItemViewModel { Type = ProgramTreeItemType.CrossRef, Name = "Cross references", HelpSection = "ProgramCrossReferences" });
            ApplicationItemsList.Add(new ProgramTreeItemViewModel { Type = ProgramTreeItemType.TaskSettings, Name = "Tasks", HelpSection = "ProgramTasks" });
            new TextBoxEditionBehaviour().TextBoxEditionChanging += (s, e) =>
            {
                if (IsActive)
                {
                    TextBoxEditionChanging?.Invoke(s, e);
                }
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<TextBoxEditionModeEventArgs> TextBoxEditionChanging;

        public bool IsActive { get; set; }

        public TabItemTypeEnum TabItemType
        {
            get { return _tabItemType; }
            set { _tabItemType = value; OnPropertyChanged(nameof(TabItemType)); }
        }

        public ObservableCollection<ProgramTreeItemViewModel> ToolboxItemsList { get; } = new ObservableCollection<ProgramTreeItemViewModel>();

        public ObservableCollection<ProgramTreeItemViewModel> ApplicationItemsList { get; } = new ObservableCollection<ProgramTreeItemViewModel>();

        public ProgramTreeItemViewModel SelectedToolboxItem
        {
            get { return _selectedToolboxItem; }
            set { _selectedToolboxItem = value; Show(value); OnPropertyChanged(nameof(SelectedToolboxItem)); }
        }

        public ProgramTreeItemViewModel SelectedApplicationItem
        {
            get { return _selectedApplicationItem; }
            set { _selectedApplicationItem = value; Show(value); OnPropertyChanged(nameof(SelectedApplicationItem)); }
        }

        public void OpenTraceView()
        {
            Show(new ProgramTreeItemViewModel { Type = ProgramTreeItemType.Trace });
        }

        // The program workspace shows the view of the selected item.
        private static void Show(ProgramTreeItemViewModel item)
        {
            if (item != null)
            {
                PresenterHelper.Publish<ProgramTreeSelectionChangeEvent, ProgramTreeSelectionChangeEventArgs>(new ProgramTreeSelectionChangeEventArgs { ProgramTreeItemType = item.Type });
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
