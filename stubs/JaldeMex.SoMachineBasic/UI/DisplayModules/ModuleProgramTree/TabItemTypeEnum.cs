// Stand-in for the rest of the application: TabItemTypeEnum.
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    public enum TabItemTypeEnum
    {
        Operation,
        Management
    }
}
