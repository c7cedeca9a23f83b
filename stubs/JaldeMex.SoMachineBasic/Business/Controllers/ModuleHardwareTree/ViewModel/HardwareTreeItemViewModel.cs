// Stand-in for the rest of the application: HardwareTreeItemViewModel, an item of the hardware tree.
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree.ViewModel
{
    public class HardwareTreeItemViewModel : TreeItemViewModel
    {
        public ModuleHardwareTreeItemType Type { get; set; }

        public HardwareTreeItemViewModel Parent { get; set; }

        public HardwareDeviceViewModel HardwareDeviceViewModel { get; set; }

        public List<HardwareTreeItemViewModel> Children { get; } = new List<HardwareTreeItemViewModel>();
    }
}
