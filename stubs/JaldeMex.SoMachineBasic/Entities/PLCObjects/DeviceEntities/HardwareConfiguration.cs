// Stand-in for the rest of the application: the hardware part of a project.
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    public class HardwareConfiguration
    {
        public HardwareConfiguration(string reference)
        {
            Plc = new Plc(reference);
        }

        public Plc Plc { get; set; }
    }
}
