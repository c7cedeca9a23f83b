// Stand-in for the rest of the application: whether a controller reference was found in the catalogue (or an existing project of that controller was opened).
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    public enum FoundDeviceStatus
    {
        FoundSuccessful,
        NotFound,
        Busy,
        ProjectFoundAndSameDeviceFound
    }
}
