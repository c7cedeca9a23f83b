// Stand-in for the rest of the application: HardwareTreePresenter, the hardware tree of the current project, selected on CurrentConfigurationItemChangeEvent.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleHardwareTree
{
    public class HardwareTreePresenter
    {
        public HardwareTreePresenter()
        {
            var project = SoMachineBasicContext.Instance.CurrentProject;
            project.PropertyChanged += (s, e) => Build(project.HardwareConfiguration.Plc);
            Build(project.HardwareConfiguration.Plc);
            PresenterHelper.GetEvent<CurrentConfigurationItemChangeEvent>().Subscribe(e => Select(ItemsList, e.Type));
        }

        public ObservableCollection<HardwareTreeItemViewModel> ItemsList { get; } = new ObservableCollection<HardwareTreeItemViewModel>();

        private void Build(Plc plc)
        {
            var cpu = new HardwareTreeItemViewModel { Type = ModuleHardwareTreeItemType.Cpu, Name = plc.Cpu.Reference, HardwareDeviceViewModel = new HardwareDeviceViewModel(plc.Cpu) };
            cpu.Children.Add(new HardwareTreeItemViewModel { Type = ModuleHardwareTreeItemType.SerialPort, Name = "SL1", Parent = cpu });
            cpu.Children.Add(new HardwareTreeItemViewModel { Type = ModuleHardwareTreeItemType.Ethernet, Name = "ETH1", Parent = cpu });
            foreach (var extension in plc.Extensions)
            {
                cpu.Children.Add(new HardwareTreeItemViewModel { Type = ModuleHardwareTreeItemType.Extension, Name = extension.Reference, Parent = cpu, HardwareDeviceViewModel = new HardwareDeviceViewModel(extension) });
            }

            ItemsList.Clear();
            ItemsList.Add(cpu);
        }

        // Selects the first item of the given type; None clears the selection.
        private static bool Select(IEnumerable<HardwareTreeItemViewModel> items, ModuleHardwareTreeItemType type)
        {
            foreach (var item in items)
            {
                item.IsSelected = type != ModuleHardwareTreeItemType.None && item.Type == type;
                if (item.IsSelected | Select(item.Children, type))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
