// Stand-in for the rest of the application: CommissioningTreeItemType.
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Commissioning
{
    public enum CommissioningTreeItemType
    {
        Root,
        Connect,
        Mm,
        RtClock,
        Verify,
        SpConnect,
        CtrlVerUp
    }
}
