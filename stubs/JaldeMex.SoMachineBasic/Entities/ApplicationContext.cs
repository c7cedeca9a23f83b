// Stand-in for the rest of the application: holds the application-wide state and raises PropertyChanged on each change.
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    public class ApplicationContext : IApplicationContext
    {
        private readonly HashSet<int> _tracedWatchLists = new HashSet<int>();
        private CultureInfo _applicationCulture;
        private CultureInfo _applicationUiCulture;
        private bool _operationInProgress;
        private GlobalPropertiesStatus _globalPropertiesStatus;
        private bool _hasProgressStatus;
        private double _progressValue;
        private string _progressLibelle = string.Empty;
        private bool _isLaunchedByExternalApplication;
        private bool _isConnected;
        private bool _connectedAndSync;
        private bool _canEditProgram;
        private bool _isSimuLaunched;

        public event PropertyChangedEventHandler PropertyChanged;

        public CultureInfo ApplicationCulture
        {
            get { return _applicationCulture; }
            set { Set(ref _applicationCulture, value); }
        }

        public CultureInfo ApplicationUiCulture
        {
            get { return _applicationUiCulture; }
            set { Set(ref _applicationUiCulture, value); }
        }

        public bool OperationInProgress
        {
            get { return _operationInProgress; }
            set { Set(ref _operationInProgress, value); }
        }

        public GlobalPropertiesStatus GlobalPropertiesStatus
        {
            get { return _globalPropertiesStatus; }
            set { Set(ref _globalPropertiesStatus, value); }
        }

        public bool HasProgressStatus
        {
            get { return _hasProgressStatus; }
            set { Set(ref _hasProgressStatus, value); }
        }

        public double ProgressValue
        {
            get { return _progressValue; }
            set { Set(ref _progressValue, value); }
        }

        public string ProgressLibelle
        {
            get { return _progressLibelle; }
            set { Set(ref _progressLibelle, value); }
        }

        public bool IsLaunchedByExternalApplication
        {
            get { return _isLaunchedByExternalApplication; }
            set { Set(ref _isLaunchedByExternalApplication, value); }
        }

        public bool IsConnected
        {
            get { return _isConnected; }
            set { Set(ref _isConnected, value); }
        }

        public bool ConnectedAndSync
        {
            get { return _connectedAndSync; }
            set { Set(ref _connectedAndSync, value); }
        }

        public bool CanEditProgram
        {
            get { return _canEditProgram; }
            set { Set(ref _canEditProgram, value); }
        }

        public bool IsSimuLaunched
        {
            get { return _isSimuLaunched; }
            set { Set(ref _isSimuLaunched, value); }
        }

        public bool CanAddWatchListTracing(int watchListId)
        {
            lock (_tracedWatchLists)
            {
                return !_tracedWatchLists.Contains(watchListId);
            }
        }

        public void AddWatchListTracing(int watchListId)
        {
            lock (_tracedWatchLists)
            {
                _tracedWatchLists.Add(watchListId);
            }
        }

        public void RemoveWatchListTracing(int watchListId)
        {
            lock (_tracedWatchLists)
            {
                _tracedWatchLists.Remove(watchListId);
            }
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }

            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
