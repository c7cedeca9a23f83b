// Stand-in for the rest of the application: DisplayTreeItemViewModel, a page of the display page list.
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels
{
    public class DisplayTreeItemViewModel : TreeItemViewModel
    {
        public ApplicationOwnerType Type { get; set; }

        public Entities.Display.DisplayPage Page { get; set; }
    }
}
