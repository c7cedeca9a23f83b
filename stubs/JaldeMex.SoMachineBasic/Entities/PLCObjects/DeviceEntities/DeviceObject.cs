// Stand-in for the rest of the application: a device of the hardware configuration, known by its catalogue reference.
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    public class DeviceObject
    {
        public DeviceObject(string reference)
        {
            Reference = reference;
        }

        public string Reference { get; set; }
    }
}
