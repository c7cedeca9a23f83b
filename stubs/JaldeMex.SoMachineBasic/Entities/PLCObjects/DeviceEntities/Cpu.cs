// Stand-in for the rest of the application: the controller of the project, with its run state, each change of it told on.
using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    public enum ControllerState
    {
        Stopped,
        Running,
        Halted
    }

    public class Cpu : DeviceObject, INotifyPropertyChanged
    {
        private ControllerState _state;

        public Cpu(string reference)
            : base(reference)
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ControllerState State
        {
            get { return _state; }
            set
            {
                _state = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(State)));
            }
        }
    }
}
