// Stand-in for the rest of the application: the application-wide state (culture, operation, connection, progress).
using System.ComponentModel;
using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    public interface IApplicationContext : INotifyPropertyChanged
    {
        CultureInfo ApplicationCulture { get; set; }

        CultureInfo ApplicationUiCulture { get; set; }

        bool OperationInProgress { get; set; }

        GlobalPropertiesStatus GlobalPropertiesStatus { get; set; }

        bool HasProgressStatus { get; set; }

        double ProgressValue { get; set; }

        string ProgressLibelle { get; set; }

        bool IsLaunchedByExternalApplication { get; set; }

        bool IsConnected { get; set; }

        bool ConnectedAndSync { get; set; }

        bool CanEditProgram { get; set; }

        bool IsSimuLaunched { get; set; }

        bool CanAddWatchListTracing(int watchListId);

        void AddWatchListTracing(int watchListId);

        void RemoveWatchListTracing(int watchListId);
    }
}
