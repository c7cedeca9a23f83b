// Stand-in for the rest of the application: ProgramWorkspacePresenter, the program workspace: the edited rung with apply/cancel, the watch list and the cross references.
using System.ComponentModel;
using System.Windows.Input;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.CustomerSoftware.IdqsFoundations.Undo;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    public class ProgramWorkspacePresenter : INotifyPropertyChanged
    {
        private readonly IProgramWorkspaceController _controller;
        private string _appliedAddress;
        private bool _dirty;
        private ProgramTreeItemType _selectedType;
        private string _crossReferenceAddress;

        public ProgramWorkspacePresenter()
        {
            _controller = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            Rung.PropertyChanged += (s, e) => Dirty = Rung.SelectedAddress != _appliedAddress;
            ApplyAllCommand = new RelayCommand(p => ApplyAll(), p => Dirty);
            CancelAllCommand = new RelayCommand(p => CancelAll(), p => CancelAllCommandCanExecute());
            ShowCrossRefFromGridsCommand = new RelayCommand(p => ShowCrossReferences((string)p), p => !string.IsNullOrEmpty(p as string));
            PresenterHelper.GetEvent<ProgramTreeSelectionChangeEvent>().Subscribe(e => SelectedType = e.ProgramTreeItemType);
            PresenterHelper.GetEvent<ProgramWorkspaceViewChangedEvent>().Subscribe(e => SelectedType = e.ProgramTreeItemType);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IApplicationContext ApplicationContext
        {
            get { return SoMachineBasicContext.Instance.ApplicationContext; }
        }

        public WatchListController WatchListController
        {
            get { return _controller.WatchListController; }
        }

        private RungController Rung
        {
            get { return _controller.GetSelectedRungController(); }
        }

        public bool IsActive { get; set; }

        // The row selected in the data grid of the workspace.
        public Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.IDataConfigurationViewModel SelectedDataObjectVm { get; set; }

        // True while the rung has edits neither applied nor cancelled.
        public bool Dirty
        {
            get { return _dirty; }
            private set { _dirty = value; OnPropertyChanged(nameof(Dirty)); }
        }

        public ProgramTreeItemType SelectedType
        {
            get { return _selectedType; }
            private set { _selectedType = value; UpdateViewModelAccordingToSelectedType(); }
        }

        public string CrossReferenceAddress
        {
            get { return _crossReferenceAddress; }
        }

        public ICommand ApplyAllCommand { get; private set; }

        public ICommand CancelAllCommand { get; private set; }

        public ICommand ShowCrossRefFromGridsCommand { get; private set; }

        public bool CancelAllCommandCanExecute()
        {
            return Dirty;
        }

        public bool ShowCrossRefFromLadderCommandCanExecute()
        {
            return !string.IsNullOrEmpty(Rung.SelectedAddress);
        }

        public void ShowCrossRefFromLadderCommandExecute()
        {
            ShowCrossReferences(Rung.SelectedAddress);
        }

        // Enter applies and Escape cancels the rung edits of the active workspace.
        public void ExternKeyCommand(KeyEventArgs e)
        {
            if (IsActive && e.Key == Key.Enter && Dirty)
            {
                ApplyAll();
            }
            else if (IsActive && e.Key == Key.Escape && Dirty)
            {
                CancelAll();
            }
        }

        public void UpdateViewModelAccordingToSelectedType()
        {
            OnPropertyChanged(nameof(SelectedType));
            OnPropertyChanged(nameof(CrossReferenceAddress));
        }

        public void OnProjectExporting()
        {
            if (Dirty)
            {
                ApplyAll();
            }
        }

        // Applies the rung edits as one undo step.
        private void ApplyAll()
        {
            var before = _appliedAddress;
            var after = Rung.SelectedAddress;
            Apply(after);
            ServiceLocator.Current.GetInstance<IUndoManager>().Add(() => Apply(before), () => Apply(after));
        }

        private void Apply(string address)
        {
            _appliedAddress = address;
            Rung.SelectedAddress = address;
            SoMachineBasicContext.Instance.CurrentProject.IsDirty = true;
            Dirty = false;
        }

        private void CancelAll()
        {
            Rung.SelectedAddress = _appliedAddress;
        }

        private void ShowCrossReferences(string address)
        {
            _crossReferenceAddress = address;
            SelectedType = ProgramTreeItemType.CrossRef;
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
