// Stand-in for the rest of the application: MacroConversionFlag.
namespace JaldeMex.Automation.SoMachineBasic.Business.ProjectManagement.Twido.Macros
{
    public enum MacroConversionFlag
    {
    }
}
