// Stand-in for the rest of the application: ApplicationOwnerType.
namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum
{
    public enum ApplicationOwnerType
    {
        PageError,
        DAppRootQualifier, DPageList, DPageConfiguration, DPage, DKeyCustomizing4LedsButton, DKeyCustomizing3LedsButton,
        DKeyCustomizingPocketButton, DKeyCustomizingScrollButton, DKeyCustomizingF1Button, DKeyCustomizingF2Button
    }
}
