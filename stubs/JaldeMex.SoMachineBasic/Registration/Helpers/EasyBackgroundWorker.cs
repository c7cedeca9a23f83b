// Stand-in for the rest of the application: EasyBackgroundWorker, runs DoWork on a background thread, then AfterWork on the starting thread.
using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Registration.Helpers
{
    public class EasyBackgroundWorker
    {
        public event DoWorkEventHandler DoWork;

        public event RunWorkerCompletedEventHandler AfterWork;

        public void Start()
        {
            var worker = new BackgroundWorker();
            worker.DoWork += (s, e) => DoWork?.Invoke(this, e);
            worker.RunWorkerCompleted += (s, e) => AfterWork?.Invoke(this, e);
            worker.RunWorkerAsync();
        }
    }
}
