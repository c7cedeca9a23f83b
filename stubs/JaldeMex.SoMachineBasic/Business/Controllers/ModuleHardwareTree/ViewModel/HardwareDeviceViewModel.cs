// Stand-in for the rest of the application: HardwareDeviceViewModel, the device shown by a hardware tree item.
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree.ViewModel
{
    public class HardwareDeviceViewModel
    {
        public HardwareDeviceViewModel(DeviceObject deviceObject)
        {
            DeviceObject = deviceObject;
        }

        public DeviceObject DeviceObject { get; private set; }
    }
}
