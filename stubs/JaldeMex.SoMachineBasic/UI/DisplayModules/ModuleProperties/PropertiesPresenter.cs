// Stand-in for the rest of the application: PropertiesPresenter, the project properties: file and controller reference, with apply/cancel.
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.CustomerSoftware.IdqsFoundations.Undo;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties
{
    public class PropertiesPresenter : INotifyPropertyChanged
    {
        private string _controllerReference;

        public PropertiesPresenter()
        {
            ApplyCommand = new RelayCommand(p => Apply(), p => ControllerReference != Project.HardwareConfiguration.Plc.Cpu.Reference);
            CancelCommand = new RelayCommand(p => ControllerReference = Project.HardwareConfiguration.Plc.Cpu.Reference, p => ControllerReference != Project.HardwareConfiguration.Plc.Cpu.Reference);
            Project.PropertyChanged += (s, e) => OnPropertyChanged(nameof(Project));
            _controllerReference = Project.HardwareConfiguration.Plc.Cpu.Reference;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Project Project
        {
            get { return SoMachineBasicContext.Instance.CurrentProject; }
        }

        // The controller reference being edited; applied to the project by ApplyCommand.
        public string ControllerReference
        {
            get { return _controllerReference; }
            set { _controllerReference = value; OnPropertyChanged(nameof(ControllerReference)); }
        }

        public ICommand ApplyCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        // A changed controller reference is one undo step.
        private void Apply()
        {
            var cpu = Project.HardwareConfiguration.Plc.Cpu;
            var before = cpu.Reference;
            var status = ProjectHelper.ChangeDeviceType(ControllerReference);
            if (status != FoundDeviceStatus.FoundSuccessful)
            {
                MessageBox.Show(status + ": " + ControllerReference, "Properties", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else
            {
                var after = cpu.Reference;
                ServiceLocator.Current.GetInstance<IUndoManager>().Add(() => SetReference(cpu, before), () => SetReference(cpu, after));
            }

            ControllerReference = Project.HardwareConfiguration.Plc.Cpu.Reference;
        }

        private void SetReference(Cpu cpu, string reference)
        {
            cpu.Reference = reference;
            Project.IsDirty = true;
            ControllerReference = Project.HardwareConfiguration.Plc.Cpu.Reference;
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
