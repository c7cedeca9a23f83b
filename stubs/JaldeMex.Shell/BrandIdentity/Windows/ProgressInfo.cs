// Stand-in for the maker's frameworks: thread-safe progress value (0-100) and message, with change notification.
using System.ComponentModel;

namespace JaldeMex.BrandIdentity.Windows
{
    public class ProgressInfo : INotifyPropertyChanged
    {
        private readonly object _lock = new object();
        private double _valueCompleted;
        private string _message;

        public event PropertyChangedEventHandler PropertyChanged;

        public double ValueCompleted
        {
            get
            {
                lock (_lock)
                {
                    return _valueCompleted;
                }
            }
        }

        public string Message
        {
            get
            {
                lock (_lock)
                {
                    return _message;
                }
            }
        }

        public void UpdateProgress(double valueCompleted, string message)
        {
            lock (_lock)
            {
                _valueCompleted = valueCompleted;
                _message = message;
            }

            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs("ValueCompleted"));
                handler(this, new PropertyChangedEventArgs("Message"));
            }
        }
    }
}
