// Stand-in for the rest of the application: the kinds of Twido macros found in an imported project (combinable).
using System;

namespace JaldeMex.Automation.SoMachineBasic.Business.ProjectManagement.Twido.Macros
{
    [Flags]
    public enum MacroConversionFlag
    {
        None = 0,
        TypeRs = 1,
        TypeTx1 = 2,
        CANopen = 4
    }
}
