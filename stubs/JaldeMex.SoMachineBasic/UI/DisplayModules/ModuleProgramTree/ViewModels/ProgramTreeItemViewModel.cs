// Stand-in for the rest of the application: ProgramTreeItemViewModel, an item of the program tree.
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels
{
    public class ProgramTreeItemViewModel : TreeItemViewModel
    {
        public ProgramTreeItemType Type { get; set; }
    }
}
