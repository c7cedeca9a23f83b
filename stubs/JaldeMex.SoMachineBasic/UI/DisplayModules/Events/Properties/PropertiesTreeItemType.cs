// Stand-in for the rest of the application: PropertiesTreeItemType.
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Properties
{
    public enum PropertiesTreeItemType
    {
        PropertyProjectProtectionSettings,
        PropertyApplicationProtection,
        Product,
        ProjetInformation,
        StartPage
    }
}
