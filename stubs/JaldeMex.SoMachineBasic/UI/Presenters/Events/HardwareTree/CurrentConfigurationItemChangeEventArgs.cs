// Stand-in for the rest of the application: CurrentConfigurationItemChangeEventArgs: the hardware item to show.
using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree
{
    public class CurrentConfigurationItemChangeEventArgs : EventArgs
    {
        public ModuleHardwareTreeItemType Type { get; set; }

        public DeviceObject Device { get; set; }

        public int SerialLinePortNumber { get; set; }
    }
}
