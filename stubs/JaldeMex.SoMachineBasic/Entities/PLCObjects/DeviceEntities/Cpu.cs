// Stand-in for the rest of the application: the controller of the project, with its run state.
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    public enum ControllerState
    {
        Stopped,
        Running,
        Halted
    }

    public class Cpu : DeviceObject
    {
        public Cpu(string reference)
            : base(reference)
        {
        }

        public ControllerState State { get; set; }
    }
}
