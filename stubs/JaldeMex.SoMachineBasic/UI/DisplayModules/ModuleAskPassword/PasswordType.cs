// Stand-in for the rest of the application: PasswordType.
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleAskPassword
{
    public enum PasswordType
    {
        Project,
        Application
    }
}
