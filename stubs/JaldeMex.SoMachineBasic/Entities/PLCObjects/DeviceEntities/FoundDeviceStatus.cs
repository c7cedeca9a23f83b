// Stand-in for the rest of the application: FoundDeviceStatus.
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    public enum FoundDeviceStatus
    {
    }
}
