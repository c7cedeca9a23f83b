// Stand-in for the rest of the application: DialogBoxHelper.
namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls
{
    public class DialogBoxHelper
    {
    }
}
