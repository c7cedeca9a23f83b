// Stand-in for the rest of the application: SystemSettingsTreeItemType, the pages of the system settings tree.
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.SystemSettings
{
    public enum SystemSettingsTreeItemType
    {
        General,
        Configuration,
        LadderEditor
    }
}
