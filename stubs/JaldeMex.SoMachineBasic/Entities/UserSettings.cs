// Stand-in for the rest of the application: UserSettings.
namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    public class UserSettings
    {
    }
}
