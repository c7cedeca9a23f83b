// Stand-in for the rest of the application: ConnectionPresenter, connects to the simulator, runs and stops it and handles the online changes of rungs.
using System;
using System.Xml.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters
{
    public class ConnectionPresenter
    {
        private readonly ILogger _logger = LoggerManager.Get("Connection");

        // The project held by the controller (the simulator), as its XML; null until a download.
        private XElement _controllerProject;

        public static ConnectionPresenter Instance { get; } = new ConnectionPresenter();

        public MainPresenter MainController { get; set; }

        public Business.Controllers.ModuleCommissioning.Connection.VersioningController VersioningController { get; } = new Business.Controllers.ModuleCommissioning.Connection.VersioningController();

        public IApplicationContext ApplicationContext
        {
            get { return SoMachineBasicContext.Instance.ApplicationContext; }
        }

        // Connect and compile, download and upload show as the running operation until they end.
        public void ConnectAndCompile()
        {
            RunOperation("Connecting and compiling", ConnectToSimulator);
        }

        public void Download()
        {
            RunOperation("Downloading", DownloadProject);
        }

        public void Upload()
        {
            RunOperation("Uploading", UploadProject);
        }

        // The simulator is the only controller this stand-in can reach.
        private void ConnectToSimulator()
        {
            if (!ApplicationContext.IsSimuLaunched)
            {
                MainController.AttachedView.Display(LocalizationResources.msgNoControllerFound, LocalizationResources.dlgQuestionTitle, InformationLevel.Warning);
                return;
            }

            ApplicationContext.IsConnected = true;
            _logger.LogInfo("Connected to the simulator");
        }

        public void Disconnect()
        {
            ApplicationContext.ConnectedAndSync = false;
            ApplicationContext.CanEditProgram = false;
            ApplicationContext.IsConnected = false;
            _logger.LogInfo("Disconnected");
        }

        private void DownloadProject()
        {
            _controllerProject = SoMachineBasicContext.Instance.CurrentProject.ToXml();
            ApplicationContext.ConnectedAndSync = true;
            ApplicationContext.CanEditProgram = true;
            _logger.LogInfo("Project {0} downloaded", SoMachineBasicContext.Instance.CurrentProject.Name);
        }

        // Replaces the current project's content with the one in the controller; the run state stays the controller's.
        private void UploadProject()
        {
            if (_controllerProject == null)
            {
                MainController.AttachedView.Display(LocalizationResources.msgNothingToUpload, LocalizationResources.dlgQuestionTitle, InformationLevel.Warning);
                return;
            }

            var project = SoMachineBasicContext.Instance.CurrentProject;
            var state = project.HardwareConfiguration.Plc.Cpu.State;
            project.Load(_controllerProject);
            project.HardwareConfiguration.Plc.Cpu.State = state;
            project.IsDirty = true;
            ApplicationContext.ConnectedAndSync = true;
            _logger.LogInfo("Application uploaded");
        }

        // The application is busy while the operation runs, and its progress is cleared whatever the end.
        private void RunOperation(string libelle, Action operation)
        {
            ApplicationContext.ProgressLibelle = libelle;
            ApplicationContext.ProgressValue = 0;
            ApplicationContext.HasProgressStatus = true;
            ApplicationContext.OperationInProgress = true;
            try
            {
                operation();
                ApplicationContext.ProgressValue = 100;
            }
            finally
            {
                ApplicationContext.OperationInProgress = false;
                ApplicationContext.HasProgressStatus = false;
                ApplicationContext.ProgressValue = 0;
                ApplicationContext.ProgressLibelle = string.Empty;
            }
        }

        public void SetControllerState(ControllerState state)
        {
            SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.State = state;
            _logger.LogInfo("Controller {0}", state);
        }

        public void RunSimulator()
        {
            ApplicationContext.IsSimuLaunched = true;
            _logger.LogInfo("Simulator started");
        }

        public void StopSimulator()
        {
            Disconnect();
            ApplicationContext.IsSimuLaunched = false;
            _logger.LogInfo("Simulator stopped");
        }

        public void ForceMinimizeSimulator()
        {
            _logger.LogInfo("Simulator minimized with the main window (simulator running: {0})", ApplicationContext.IsSimuLaunched);
        }

        public bool UndoLadderChangesCanExecute(RungController rungController)
        {
            return rungController != null && rungController.HasOnlineChanges;
        }

        public bool SendLadderChangesCanExecute(RungController rungController)
        {
            return UndoLadderChangesCanExecute(rungController) && ApplicationContext.ConnectedAndSync;
        }

        public void SendLadderChangesExecute(RungController rungController)
        {
            rungController.HasOnlineChanges = false;
            _logger.LogInfo("Online changes of rung element {0} sent", rungController.SelectedAddress);
        }

        public void UndoLadderChangesExecute(RungController rungController)
        {
            rungController.HasOnlineChanges = false;
            _logger.LogInfo("Online changes of rung element {0} undone", rungController.SelectedAddress);
        }
    }
}
