/*
 * A code-behind view that shows a crash report: it exposes the exception's stack trace as a
 * dependency property, a toggle for a detail section and three lazily built commands, and acts as
 * its own data context so the XAML binds straight to these members. The window passed to the
 * constructor is the one the close command closes.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.MainApplication
{
    /// <summary>
    /// Interaction logic for CrashReportView.xaml
    /// </summary>
    public partial class CrashReportView : INotifyPropertyChanged
    {
        /// <summary>
        /// Registered with an empty-string default, so a binding reads "" rather than null until a
        /// trace is assigned.
        /// </summary>
        public static readonly DependencyProperty ExceptionStackTraceProperty =
            DependencyProperty.Register("ExceptionStackTrace",
                typeof(string),
                typeof(CrashReportView),
                new UIPropertyMetadata(string.Empty));

        private readonly Window _owner;

        private bool _showExceptionDetail;

        private ICommand _closeCommand;
        private ICommand _showExceptionDetailCommand;
        private ICommand _copyStacktraceToClipboard;

        /// <summary>
        /// Plain CLR property that raises PropertyChanged only when the value really changes, so
        /// assigning the same value twice sends no notification.
        /// </summary>
        public bool ShowExceptionDetail
        {
            get
            {
                return _showExceptionDetail;
            }
            set
            {
                if (_showExceptionDetail != value)
                {
                    _showExceptionDetail = value;
                    OnPropertyChanged("ShowExceptionDetail");
                }
            }
        }

        public string ExceptionStackTrace
        {
            get { return (string)GetValue(ExceptionStackTraceProperty); }
            set { SetValue(ExceptionStackTraceProperty, value); }
        }

        public ICommand CloseCommand
        {
            get
            {
                // Each command is created on first read and cached in its backing field, so every
                // binding gets the same instance.
                return _closeCommand ?? (_closeCommand = new RelayCommand(delegate
                {
                    _owner.Close();
                }));
            }
        }

        public ICommand ShowExceptionDetailCommand
        {
            get
            {
                return _showExceptionDetailCommand ?? (_showExceptionDetailCommand = new RelayCommand(delegate
                {
                    // Flips the flag through the property setter, so each toggle raises one change
                    // notification.
                    ShowExceptionDetail = !ShowExceptionDetail;
                }));
            }
        }

        public ICommand CopyStacktraceToClipboard
        {
            get
            {
                return _copyStacktraceToClipboard ?? (_copyStacktraceToClipboard = new RelayCommand(delegate
                {
                    // Copies the text of the named StackTraceTextBox element rather than the
                    // ExceptionStackTrace property, so it relies on InitializeComponent having
                    // created that element.
                    Clipboard.SetText(StackTraceTextBox.Text);
                }));
            }
        }

        public CrashReportView(Window owner)
        {
            _owner = owner;
            // Points the XAML bindings at this instance, which holds the properties and commands
            // they name.
            DataContext = this;
            InitializeComponent();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The event is copied to a local first, so a handler removed between the null check
            // and the call cannot leave a null to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
