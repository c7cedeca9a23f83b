/*
 * Acts as the duplex callback endpoint that links this process to a gateway service. The
 * constructor opens the channel, registers with GlobalSettings.SmbId and the process id, and
 * starts a one-second heartbeat; if registration fails it closes the application. Incoming
 * callbacks (save, save as, close, device type, project state, show window) forward to the main
 * presenter, ProjectHelper or the shared context and turn their result enums into ResponseCode
 * values. Outgoing notifications (open and create results, saves, dirty state, shutdown) use the
 * same client, and each logs and swallows timeout and communication failures but rethrows anything
 * else. Dispose detaches the presenter handlers, stops the heartbeat and aborts the channel.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.Timers;
using System.Windows;
using System.Windows.Interop;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.MainApplication.SmbServiceDuplex;
using JaldeMex.Automation.SoMachineBasic.Services.ProcessExecutionExtension;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;

namespace JaldeMex.Automation.SoMachineBasic.MainApplication
{
    public class GatewayDuplexCallBack : ISmbServiceDuplexCallback, IDisposable
    {
        /// <summary>
        /// Presenter that owns the project; the callbacks delegate to it, and its ProjectSaved and
        /// project PropertyChanged events drive two of the outgoing notifications.
        /// </summary>
        private readonly MainPresenter _mainPresenter;
        /// <summary>
        /// Client built around an InstanceContext over this object, so the service can call the
        /// callback methods of this instance through the same channel.
        /// </summary>
        private readonly SmbServiceDuplexClient _serviceDuplex;
        /// <summary>
        /// Static, so there is one timer per process rather than per instance: a second
        /// construction replaces it, and Dispose on any instance disposes whichever timer is
        /// current.
        /// </summary>
        private static Timer _heartBeatTimer;

        private readonly ILogger _logger = LoggerManager.Get("Application");
        private IProjectDirtyService _dirtyService;
        public IProjectDirtyService DirtyService
        {
            get
            {
                // Resolved from the service locator on first access and cached; later reads do not
                // go back to the locator.
                return _dirtyService ?? (_dirtyService = ServiceLocator.Current.GetInstance<IProjectDirtyService>());
            }
        }

        /// <summary>
        /// Captured once in the constructor; it is sent with Connect and used again by ShowDevice
        /// to look this process up.
        /// </summary>
        private readonly int _currentProcessId;

        public GatewayDuplexCallBack(MainPresenter mainPresenter)
        {
            try
            {
                // ProjectHelper gets the same id that this class sends with each gateway call.
                ProjectHelper.SmbId = GlobalSettings.SmbId;
                _mainPresenter = mainPresenter;
                _mainPresenter.ProjectSaved += ProjectSaved;
                _mainPresenter.CurrentProject.PropertyChanged += ProjectPropertyChanged;
                _currentProcessId = Process.GetCurrentProcess().Id;
                _serviceDuplex = new SmbServiceDuplexClient(new InstanceContext(this));
                // Connect reports whether the gateway accepted the registration; the timer below
                // is enabled only when it did, so a refused connect never starts heartbeats.
                var isConnected = _serviceDuplex.Connect(GlobalSettings.SmbId, _currentProcessId);
                _heartBeatTimer = new Timer(1000)
                                      {
                                          Enabled = isConnected
                                      };
                _heartBeatTimer.Elapsed += HeartBeatTimerOnElapsed;
                // On a refused connect the timer exists but stays disabled, and the user sees the
                // connection error before the application closes without a save prompt.
                if (!isConnected)
                {
                    _logger.LogWarn("SMB {0} unable to connect to gateway service", GlobalSettings.SmbId);
                    CloseApplication(mainPresenter);
                }
            }
            catch (EndpointNotFoundException)
            {
                // Reached when Connect finds no listening endpoint; the timer assignment was not
                // reached, so no heartbeat runs, and the user gets the same error as for a refused
                // connect.
                _logger.LogError("SMB {0} unable to connect to gateway service: EndpointNotFoundException", GlobalSettings.SmbId);
                CloseApplication(mainPresenter);
            }
        }

        /// <summary>
        /// Static and needing only the presenter, so both failure paths can call it whatever fields
        /// the constructor has set by then.
        /// </summary>
        private static void CloseApplication(MainPresenter mainPresenter)
        {
            mainPresenter.AttachedView.Display(LocalizationResources.errorMessageConnectionToGatewayFails, LocalizationResources.errorTitleConnectionToGatewayFails, Common.CommonCore.UserNotification.InformationLevel.Error);
            mainPresenter.CloseWithoutConfirmation();
        }

        /// <summary>
        /// Runs about once a second on a timer thread while the timer is enabled. A false answer
        /// from IsAlive only disables the timer and keeps the channel, while a timeout or
        /// communication failure also aborts the channel; nothing here re-enables the timer, so
        /// heartbeats stop for good after the first failure.
        /// </summary>
        private void HeartBeatTimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            try
            {
                bool confirmed = _serviceDuplex.IsAlive(GlobalSettings.SmbId);
                if (!confirmed)
                {
                    _heartBeatTimer.Enabled = false;
                }
            }
            catch (CommunicationException ex)
            {
                _heartBeatTimer.Enabled = false;
                _serviceDuplex.Abort();
                _logger.LogWarn("Error CommunicationException with the service for SMB {0}: {1}", GlobalSettings.SmbId, ex.Message);
            }
            catch (TimeoutException ex)
            {
                _heartBeatTimer.Enabled = false;
                _serviceDuplex.Abort();
                _logger.LogWarn("Error TimeoutException while trying to keep connection alive for SMB {0}: {1}", GlobalSettings.SmbId, ex.Message);
            }
            catch (Exception ex)
            {  // will be shown in the error log.
                // Any other exception also stops the heartbeat and aborts the channel, but is
                // logged at error level and rethrown out of the Elapsed handler.
                _heartBeatTimer.Enabled = false;
                _serviceDuplex.Abort();
                _logger.LogError("Error Exception while trying to keep connection alive for SMB {0}: {1}", GlobalSettings.SmbId, ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Maps the presenter's save result onto gateway codes: Successful to Ok, AccessDenied,
        /// Busy and ReadOnly to their matching codes, any other value to Unknown.
        /// </summary>
        public ResponseCode SaveProject()
        {
            var saveProjectResult = _mainPresenter.SaveProjectFromExternalApplication(GlobalSettings.SmbId);
            switch (saveProjectResult)
            {
                case SaveProjectResult.Successful:
                    return ResponseCode.Ok;
                case SaveProjectResult.AccessDenied:
                    return ResponseCode.ProjectFileAccessDenied;
                case SaveProjectResult.Busy:
                    return ResponseCode.ApplicationBusy;
                case SaveProjectResult.ReadOnly:
                    return ResponseCode.ProjectFileReadonly;
                default:
                    return ResponseCode.Unknown;
            }
        }

        public ResponseCode SaveProjectAs(FileInfo tmpFile)
        {
            // Same mapping as SaveProject, but the presenter writes the project to the given
            // tmpFile.
            var saveProjectResult = _mainPresenter.SaveProjectAsFromExternalApplication(tmpFile, GlobalSettings.SmbId);
            switch (saveProjectResult)
            {
                case SaveProjectResult.Successful:
                    return ResponseCode.Ok;
                case SaveProjectResult.AccessDenied:
                    return ResponseCode.ProjectFileAccessDenied;
                case SaveProjectResult.Busy:
                    return ResponseCode.ApplicationBusy;
                case SaveProjectResult.ReadOnly:
                    return ResponseCode.ProjectFileReadonly;
                default:
                    return ResponseCode.Unknown;
            }
        }

        public ResponseCode CloseProject()
        {
            // Assigned right before the helper call so ProjectHelper has the presenter's view;
            // ChangeDeviceType does the same.
            ProjectHelper.AttachedView = _mainPresenter.AttachedView;
            var closeProjectResult = ProjectHelper.CloseWithoutSavingFromExternalApplication();
            switch (closeProjectResult)
            {
                case CloseProjectResult.Busy:
                    return ResponseCode.ApplicationBusy;

                case CloseProjectResult.Successful:
                    // The presenter's close timer is started only on success, and before Ok goes
                    // back to the gateway; a Busy result leaves the application running.
                    _mainPresenter.StartCloseTimer();
                    return ResponseCode.Ok;

                default:
                    return ResponseCode.Unknown;
            }
        }

        public string GetDeviceType()
        {
            _logger.LogInfo("GatewayDuplexCallBack.GetDeviceType for SMB {0}", GlobalSettings.SmbId);
            // Reads the CPU reference from the shared context singleton, not from the presenter.
            return SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.Reference;
        }

        public ResponseCode ChangeDeviceType(string newDeviceType)
        {
            ProjectHelper.AttachedView = _mainPresenter.AttachedView;
            var deviceType = ProjectHelper.ChangeDeviceType(newDeviceType);
            // Busy becomes ApplicationBusy, NotFound its not-found code and FoundSuccessful Ok;
            // any other status becomes Unknown.
            switch (deviceType)
            {
                case FoundDeviceStatus.Busy:
                    return ResponseCode.ApplicationBusy;
                case FoundDeviceStatus.NotFound:
                    return ResponseCode.M221TypeNotFound;
                case FoundDeviceStatus.FoundSuccessful:
                    return ResponseCode.Ok;
                default:
                    return ResponseCode.Unknown;
            }
        }

        public ProjectState GetProjectState()
        {
            _logger.LogInfo("GatewayDuplexCallBack.GetProjectState for SMB {0}", GlobalSettings.SmbId);
            // Busy exactly while the application context reports an operation in progress, Idle
            // otherwise; nothing else about the project is checked.
            return SoMachineBasicContext.Instance.ApplicationContext.OperationInProgress ? ProjectState.Busy : ProjectState.Idle;
        }

        public bool ShowDevice()
        {
            _logger.LogInfo("GatewayDuplexCallBack.ShowDevice for SMB {0}", GlobalSettings.SmbId);
            var smbProcess = Process.GetProcessById(_currentProcessId);
            var launcher = new ApplicationLauncher();
            // The native handle of the main WPF window is taken from its HwndSource and handed to
            // the launcher as a 32-bit integer along with this process and its id.
            var handle = (PresentationSource.FromVisual(Application.Current.MainWindow) as HwndSource).Handle;
            return launcher.ShowWindow(smbProcess, GlobalSettings.SmbId, handle.ToInt32());
        }

        public void NotifyClientShutDown()
        {
            try
            {
                _serviceDuplex.NotifyClientClosed(GlobalSettings.SmbId);
            }
            catch (Exception notificationException)
            {
                // Only timeouts and communication failures are swallowed; both branches log the
                // same message, and the other one rethrows.
                if (notificationException is TimeoutException || notificationException is CommunicationException)
                { // not vital, gateway will shutdown soon
                    _logger.LogError("Exception while calling SmbServiceDuplex.NotifyClientClosed for SMB {0}: {1}", GlobalSettings.SmbId, notificationException);
                }
                else
                {  // will be shown in the error log.
                    _logger.LogError("Exception while calling SmbServiceDuplex.NotifyClientClosed for SMB {0}: {1}", GlobalSettings.SmbId, notificationException);
                    throw;
                }
            }
        }

        public void NotifyOpenProjectResult(OpenFileResult openFileResult, string projectFileFullPath, string deviceType)
        {
            try
            {
                ResponseCode responseToReturn;
                // Example: OpenFileResult.ProjectAccessDenied yields
                // ResponseCode.ProjectFileAccessDenied; a value with no case yields Unknown.
                switch (openFileResult)
                {
                    case OpenFileResult.ProjectNotFound:
                        responseToReturn = ResponseCode.ProjectFileNotFound;
                        break;
                    case OpenFileResult.ProjectAccessDenied:
                        responseToReturn = ResponseCode.ProjectFileAccessDenied;
                        break;
                    case OpenFileResult.ProjectInvalid:
                        responseToReturn = ResponseCode.ProjectFileInvalid;
                        break;
                    case OpenFileResult.SMBNotFound:
                        responseToReturn = ResponseCode.SoMachineBasicApplicationNotStarted;
                        break;
                    case OpenFileResult.M221TypeNotFound:
                        responseToReturn = ResponseCode.M221TypeNotFound;
                        break;
                    case OpenFileResult.Successful:
                        responseToReturn = ResponseCode.Ok;
                        break;
                    default:
                        responseToReturn = ResponseCode.Unknown;
                        break;
                }
                // Unlike most outgoing calls here it also sends GlobalSettings.CorrelationId,
                // together with the path and device type.
                _serviceDuplex.NotifyOpenProjectResult(GlobalSettings.SmbId, GlobalSettings.CorrelationId, responseToReturn, projectFileFullPath, deviceType);
            }
            catch (Exception notificationException)
            {
                // Timeouts and communication errors are logged and swallowed, so an unreachable
                // gateway does not fail the caller; other exceptions propagate after logging.
                if (notificationException is TimeoutException || notificationException is CommunicationException)
                {
                    _logger.LogError("Exception while calling SmbServiceDuplex.NotifyOpenProjectResult for SMB {0}: {1}", GlobalSettings.SmbId, notificationException);
                }
                else
                {
                    _logger.LogError("Exception while calling SmbServiceDuplex.NotifyOpenProjectResult for SMB {0}: {1}", GlobalSettings.SmbId, notificationException);
                    throw;
                }
            }
        }

        public void NotifyCreateProjectResult(FoundDeviceStatus result, string projectFileFullPath, string deviceName)
        {
            try
            {
                ResponseCode responseToReturn;
                // Busy maps to CannotExecuteOperation here, whereas ChangeDeviceType maps the same
                // status to ApplicationBusy.
                switch (result)
                {
                    case FoundDeviceStatus.NotFound:
                        responseToReturn = ResponseCode.M221TypeNotFound;
                        break;
                    case FoundDeviceStatus.FoundSuccessful:
                        responseToReturn = ResponseCode.Ok;
                        break;
                    case FoundDeviceStatus.Busy:
                        responseToReturn = ResponseCode.CannotExecuteOperation;
                        break;
                    default:
                        responseToReturn = ResponseCode.Unknown;
                        break;
                }
                _serviceDuplex.NotifyCreateProjectResult(GlobalSettings.SmbId, GlobalSettings.CorrelationId, responseToReturn, projectFileFullPath, deviceName);
            }
            catch (Exception notificationException)
            {
                if (notificationException is TimeoutException || notificationException is CommunicationException)
                {
                    _logger.LogError("Exception while calling SmbServiceDuplex.NotifyCreateProjectResult for SMB {0}: {1}", GlobalSettings.SmbId, notificationException);
                }
                else
                {
                    _logger.LogError("Exception while calling SmbServiceDuplex.NotifyCreateProjectResult for SMB {0}: {1}", GlobalSettings.SmbId, notificationException);
                    throw;
                }
            }
        }

        /// <summary>
        /// Handler for the presenter's ProjectSaved event; a null argument sends nothing.
        /// </summary>
        private void ProjectSaved(object sender, ProjectSavedEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    ResponseCode responseToReturn;
                    // Only Successful and AccessDenied get their own codes here; Busy and
                    // ReadOnly, which SaveProject maps separately, fall to Unknown.
                    switch (e.SaveProjectResult)
                    {
                        case SaveProjectResult.Successful:
                            responseToReturn = ResponseCode.Ok;
                            break;
                        case SaveProjectResult.AccessDenied:
                            responseToReturn = ResponseCode.ProjectFileAccessDenied;
                            break;
                        default:
                            responseToReturn = ResponseCode.Unknown;
                            break;
                    }

                    _serviceDuplex.NotifyProjectSaved(GlobalSettings.SmbId, responseToReturn, e.ProjectFilePath);
                }
            }
            catch (Exception notificationException)
            {
                if (notificationException is TimeoutException || notificationException is CommunicationException)
                {
                    _logger.LogError("Exception while calling SmbServiceDuplex.NotifyProjectSaved for SMB {0}: {1}", GlobalSettings.SmbId, notificationException);
                }
                else
                {
                    _logger.LogError("Exception while calling SmbServiceDuplex.NotifyProjectSaved for SMB {0}: {1}", GlobalSettings.SmbId, notificationException);
                    throw;
                }
            }
        }

        private void ProjectPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Notifies only when IsDirty changes and is true at that moment; a project becoming
            // clean sends nothing to the gateway.
            if ((e.PropertyName == "IsDirty") && _mainPresenter.CurrentProject.IsDirty) ProjectDirty();
        }

        private void ProjectDirty()
        {
            try
            {
                // Sends only the id, so the gateway learns that the project is dirty, not what
                // changed.
                _serviceDuplex.NotifyProjectDirty(GlobalSettings.SmbId);
            }
            catch (Exception notificationException)
            {
                if (notificationException is TimeoutException || notificationException is CommunicationException)
                {
                    _logger.LogError("Exception while calling SmbServiceDuplex.NotifyProjectDirty for SMB {0}: {1}", GlobalSettings.SmbId, notificationException);
                }
                else
                {
                    _logger.LogError("Exception while calling SmbServiceDuplex.NotifyProjectDirty for SMB {0}: {1}", GlobalSettings.SmbId, notificationException);
                    throw;
                }
            }
        }

        #region IDisposable Implementation
        /// <summary>
        /// true if object is disposed
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Finalize method of GatewayDuplexCallBack
        /// </summary>
        ~GatewayDuplexCallBack()
        {
            // The finalizer passes false, so no managed objects are touched and the instance is
            // only marked disposed.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from running once disposal has been done explicitly.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose every object references here
        /// </summary>
        /// <param name="disposing">true if release managed ressources else false</param>
        private void Dispose(bool disposing)
        {
            // The flag turns repeated Dispose calls into no-ops.
            if (!_isDisposed)
            {
                if (disposing)
                {
                    // Detaching both handlers stops the presenter and its current project from
                    // calling into this instance after disposal.
                    if (_mainPresenter != null)
                    {
                        _mainPresenter.ProjectSaved -= ProjectSaved;
                        _mainPresenter.CurrentProject.PropertyChanged -= ProjectPropertyChanged;
                    }
                    // The heartbeat stops and the channel to the gateway is released.
                    if (_heartBeatTimer != null)
                        _heartBeatTimer.Dispose();
                    // Abort tears the channel down at once, without a graceful close exchange with
                    // the service.
                    _serviceDuplex.Abort();
                }
                _isDisposed = true;
            }
        }
        #endregion
    }
}
