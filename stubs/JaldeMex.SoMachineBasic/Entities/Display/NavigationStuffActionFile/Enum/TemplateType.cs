// Stand-in for the rest of the application: TemplateType, the template a display page is made from.
namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    public enum TemplateType
    {
        Page,
        AlarmWindow
    }
}
