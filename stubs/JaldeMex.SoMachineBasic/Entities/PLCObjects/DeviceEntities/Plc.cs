// Stand-in for the rest of the application: the controller and its extension modules.
using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    public class Plc
    {
        public Plc(string reference)
        {
            Cpu = new Cpu(reference);
        }

        public Cpu Cpu { get; set; }

        public List<DeviceObject> Extensions { get; } = new List<DeviceObject>();
    }
}
