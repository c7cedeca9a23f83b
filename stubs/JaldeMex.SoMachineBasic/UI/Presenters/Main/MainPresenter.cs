// Stand-in for the rest of the application: MainPresenter, the main window presenter: new, open, save and close of the project, commands and gateway requests.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;
using JaldeMex.CustomerSoftware.IdqsFoundations.Undo;
using Timer = System.Timers.Timer;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main
{
    // Members reached by GatewayDuplexCallBack touch no WPF type, so Mono can run them; the command
    // handlers below take WPF event args and run only in the window.
    public class MainPresenter : INotifyPropertyChanged
    {
        private const double CloseDelay = 1000;

        private readonly ILogger _logger = LoggerManager.Get("MainPresenter");
        private readonly Dictionary<string, ICommand> _commands = new Dictionary<string, ICommand>();
        private readonly SynchronizationContext _creationContext = SynchronizationContext.Current;
        private Timer _closeTimer;
        private bool _closeConfirmed;
        private bool _textBoxEditing;
        private bool _configurationCancelable;
        private string _currentTabItem;
        private bool _isHelpInverted;
        private bool _isFullScreen;
        private bool _hideRungsInformations;
        private ApplicationStartViewModel _applicationStartViewModel;

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<ProjectSavedEventArgs> ProjectSaved;

        public IMainView AttachedView { get; set; }

        public IApplicationContext ApplicationContext
        {
            get { return SoMachineBasicContext.Instance.ApplicationContext; }
        }

        public Project CurrentProject
        {
            get { return SoMachineBasicContext.Instance.CurrentProject; }
        }

        public ConnectionPresenter ConnectionPresenterAccess
        {
            get { return ConnectionPresenter.Instance; }
        }

        public ApplicationStartViewModel ApplicationStartViewModel
        {
            get { return _applicationStartViewModel ?? (_applicationStartViewModel = new ApplicationStartViewModel()); }
        }

        public string CurrentTabItem
        {
            get { return _currentTabItem; }
            set { _currentTabItem = value; OnPropertyChanged(nameof(CurrentTabItem)); }
        }

        public bool IsStartPageShown { get; set; }

        // The example projects (*.smbe) of the user templates folder, shown by the start menu.
        public ObservableCollection<FileInfo> SampleProjects { get; } = new ObservableCollection<FileInfo>();

        // Fills SampleProjects from the user templates folder.
        public void CreateSampleProjectsList()
        {
            var folder = new DirectoryInfo(JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.ApplicationPathHelper.GetUserTemplatesPath());
            SampleProjects.Clear();
            foreach (var file in folder.Exists ? folder.GetFiles("*.smbe") : new FileInfo[0])
            {
                SampleProjects.Add(file);
            }

            _logger.LogInfo("{0} example projects in {1}", SampleProjects.Count, folder.FullName);
        }

        // Lists the help documents (*.chm, *.pdf) beside the program for the start page.
        public void CreateHelpList()
        {
            var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            _logger.LogInfo("{0} help documents in {1}", folder.GetFiles("*.chm").Length + folder.GetFiles("*.pdf").Length, folder.FullName);
        }

        public bool IsHelpInverted
        {
            get { return _isHelpInverted; }
            set { _isHelpInverted = value; OnPropertyChanged(nameof(IsHelpInverted)); }
        }

        public bool IsFullScreen
        {
            get { return _isFullScreen; }
            private set { _isFullScreen = value; OnPropertyChanged(nameof(IsFullScreen)); }
        }

        public bool HideRungsInformations
        {
            get { return _hideRungsInformations; }
            private set { _hideRungsInformations = value; OnPropertyChanged(nameof(HideRungsInformations)); }
        }

        // A project whose protection is invalid cannot be shown.
        public bool CanViewProject
        {
            get { return !MessageLevelConvert.IsProjectProtectionInvalid(ApplicationContext.GlobalPropertiesStatus); }
        }

        public ICommand CallConnectAndCompileCommand
        {
            get { return Command(nameof(CallConnectAndCompileCommand), ConnectionPresenterAccess.ConnectAndCompile, () => !ApplicationContext.IsConnected && !ApplicationContext.OperationInProgress); }
        }

        public ICommand CallDisconnectCommand
        {
            get { return Command(nameof(CallDisconnectCommand), ConnectionPresenterAccess.Disconnect, () => ApplicationContext.IsConnected); }
        }

        public ICommand CallDownloadCommand
        {
            get { return Command(nameof(CallDownloadCommand), ConnectionPresenterAccess.Download, () => ApplicationContext.IsConnected); }
        }

        public ICommand CallUploadCommand
        {
            get { return Command(nameof(CallUploadCommand), ConnectionPresenterAccess.Upload, () => ApplicationContext.IsConnected); }
        }

        public ICommand CallStopCommand
        {
            get { return Command(nameof(CallStopCommand), () => ConnectionPresenterAccess.SetControllerState(ControllerState.Stopped), () => ApplicationContext.ConnectedAndSync); }
        }

        public ICommand CallRunCommand
        {
            get { return Command(nameof(CallRunCommand), () => ConnectionPresenterAccess.SetControllerState(ControllerState.Running), () => ApplicationContext.ConnectedAndSync); }
        }

        public ICommand CallInitCommand
        {
            get { return Command(nameof(CallInitCommand), () => ConnectionPresenterAccess.SetControllerState(ControllerState.Halted), () => ApplicationContext.ConnectedAndSync); }
        }

        public ICommand CallStopSimulatorCommand
        {
            get { return Command(nameof(CallStopSimulatorCommand), ConnectionPresenterAccess.StopSimulator, () => ApplicationContext.IsSimuLaunched); }
        }

        public ICommand CallRunSimulatorCommand
        {
            get { return Command(nameof(CallRunSimulatorCommand), ConnectionPresenterAccess.RunSimulator, () => !ApplicationContext.IsSimuLaunched); }
        }

        public ICommand FullScreenCommand
        {
            get { return Command(nameof(FullScreenCommand), () => IsFullScreen = !IsFullScreen, () => true); }
        }

        public ICommand HideRungsInformationsCommand
        {
            get { return Command(nameof(HideRungsInformationsCommand), () => HideRungsInformations = !HideRungsInformations, () => true); }
        }

        public FoundDeviceStatus NewProject()
        {
            return NewProject(Project.DefaultReference, null, false, false);
        }

        // Creates a project for the controller, saved into file when saveToFile; a project of the same
        // controller already in file is opened instead unless overwriteExisting.
        public FoundDeviceStatus NewProject(string deviceType, FileInfo file, bool saveToFile, bool overwriteExisting)
        {
            if (file != null && file.Exists && !overwriteExisting && !ApplicationContext.OperationInProgress)
            {
                var opened = ProjectHelper.OpenProject(file.FullName);
                if ((opened == OpenFileResult.Successful || opened == OpenFileResult.ProjectAlreadyOpenned) && CurrentProject.HardwareConfiguration.Plc.Cpu.Reference == deviceType)
                {
                    AttachedView.SetWindowTitle(CurrentProject.Name);
                    return FoundDeviceStatus.ProjectFoundAndSameDeviceFound;
                }
            }

            var status = ProjectHelper.NewProject(deviceType);
            if (status == FoundDeviceStatus.FoundSuccessful && saveToFile && file != null)
            {
                Save(file.FullName);
            }

            AttachedView.SetWindowTitle(CurrentProject.Name);
            return status;
        }

        // silent: the caller reports the result itself, no warning is shown. An example (*.smbe) is
        // detached from its file, so that Save asks for a new name and never overwrites it.
        public OpenFileResult OpenFile(FileInfo file, bool silent)
        {
            var result = ProjectHelper.OpenProject(file.FullName);
            if (result == OpenFileResult.Successful)
            {
                if (string.Equals(file.Extension, ".smbe", StringComparison.OrdinalIgnoreCase))
                {
                    CurrentProject.ReleaseProject();
                }

                AttachedView.SetWindowTitle(CurrentProject.Name);
            }
            else if (!silent)
            {
                AttachedView.WarnThatProjectOpenFail(result);
            }

            return result;
        }

        public void InitSwCompiler()
        {
            ServiceLocator.Current.GetInstance<IAsyncCodeGeneratorService>().InitCompiler();
        }

        public SaveProjectResult SaveProjectFromExternalApplication(Guid smbId)
        {
            _logger.LogInfo("SMB {0}: save requested", smbId);
            return Save(CurrentProject.FullName);
        }

        public SaveProjectResult SaveProjectAsFromExternalApplication(FileInfo file, Guid smbId)
        {
            _logger.LogInfo("SMB {0}: save as {1} requested", smbId, file.FullName);
            return Save(file.FullName);
        }

        // Closes the application after a short delay, on the thread that created the presenter.
        public void StartCloseTimer()
        {
            var context = _creationContext ?? SynchronizationContext.Current;
            _closeTimer = new Timer(CloseDelay) { AutoReset = false };
            _closeTimer.Elapsed += (s, e) =>
            {
                if (context != null)
                {
                    context.Post(state => CloseWithoutConfirmation(), null);
                }
                else
                {
                    CloseWithoutConfirmation();
                }
            };
            _closeTimer.Start();
        }

        public void CloseWithoutConfirmation()
        {
            _closeConfirmed = true;
            AttachedView.ExitApplication(true);
        }

        public bool CloseCanExecute(object parameter)
        {
            return !ApplicationContext.OperationInProgress;
        }

        // Returns whether the window may close; asks to save unsaved changes once.
        public bool CloseExecuteFromOutside(object sender, EventArgs e)
        {
            return _closeConfirmed || (_closeConfirmed = ConfirmCloseCurrent());
        }

        public void ManagingUndoRedoDirtyConfiguration(bool canCancel)
        {
            _configurationCancelable = canCancel;
        }

        public void ManagingUndoRedoTextBox(string suspendReason, bool editionMode)
        {
            _textBoxEditing = editionMode;
            _logger.LogDebug("Undo/redo follow text box {0}: {1}", suspendReason, editionMode);
        }

        public void CloseCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CloseCanExecute(e.Parameter);
        }

        public void CloseExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (ConfirmCloseCurrent())
            {
                _closeConfirmed = true;
                AttachedView.ExitApplication();
            }
        }

        public void SaveCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanSave();
        }

        public void SaveExecute(object sender, ExecutedRoutedEventArgs e)
        {
            SaveInteractive(false);
        }

        public void SaveAsCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanSave();
        }

        public void SaveAsExecute(object sender, ExecutedRoutedEventArgs e)
        {
            SaveInteractive(true);
        }

        public void SaveAsExampleCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanSave();
        }

        public void SaveAsExampleExecute(object sender, ExecutedRoutedEventArgs e)
        {
            SaveCopy(AttachedView.GetNewExampleFullName());
            CreateSampleProjectsList();
        }

        public void ExportCurrentProjectAsSoCloudFileCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanSave();
        }

        public void ExportCurrentProjectAsSoCloudFileExecute(object sender, ExecutedRoutedEventArgs e)
        {
            AttachedView.OnProjectExporting();
            SaveCopy(AttachedView.GetSoCloudFileFullName());
        }

        public void NewCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = !ApplicationContext.OperationInProgress;
        }

        public void NewExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (ConfirmCloseCurrent())
            {
                NewProject();
            }
        }

        public void OpenCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = !ApplicationContext.OperationInProgress;
        }

        public void OpenExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // The start menu's examples pass the file to open; the other sources ask for one.
            var path = ConfirmCloseCurrent() ? (e.Parameter as FileInfo)?.FullName ?? AttachedView.GetOpenProjectFileFullName() : null;
            if (path != null)
            {
                OpenFile(new FileInfo(path), false);
            }
        }

        // Undo, redo and the clipboard act on the text box in edition, undo and redo outside one
        // on the project's edits; pending changes of a view must be applied or cancelled first.
        public void UndoCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = EditedTextBox() != null ? EditedTextBox().CanUndo : ProjectUndo()?.CanUndo == true;
        }

        public void UndoExecute(object sender, ExecutedRoutedEventArgs e)
        {
            EditedTextBox()?.Undo();
            ProjectUndo()?.Undo();
        }

        public void RedoCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = EditedTextBox() != null ? EditedTextBox().CanRedo : ProjectUndo()?.CanRedo == true;
        }

        public void RedoExecute(object sender, ExecutedRoutedEventArgs e)
        {
            EditedTextBox()?.Redo();
            ProjectUndo()?.Redo();
        }

        public void CopyCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = EditedTextBox() != null && EditedTextBox().SelectionLength > 0;
        }

        public void CopyExecute(object sender, ExecutedRoutedEventArgs e)
        {
            EditedTextBox()?.Copy();
        }

        public void CutCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = EditedTextBox() != null && EditedTextBox().SelectionLength > 0 && !EditedTextBox().IsReadOnly;
        }

        public void CutExecute(object sender, ExecutedRoutedEventArgs e)
        {
            EditedTextBox()?.Cut();
        }

        public void PasteCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = EditedTextBox() != null && !EditedTextBox().IsReadOnly && Clipboard.ContainsText();
        }

        public void PasteExecute(object sender, ExecutedRoutedEventArgs e)
        {
            EditedTextBox()?.Paste();
        }

        public void OpenReleaseNotesCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanStart(ReleaseNotes);
        }

        public void OpenReleaseNotesCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            Process.Start(ReleaseNotes);
        }

        public void OpenElearningCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanStart(ConfigurationManager.AppSettings["ElearningLink"]);
        }

        public void OpenElearningCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            Process.Start(ConfigurationManager.AppSettings["ElearningLink"]);
        }

        public void OpenTutorialsCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanStart(Tutorials);
        }

        public void OpenTutorialsCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            Process.Start(Tutorials);
        }

        public void OpenContactCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanStart(AttachedView.ContactLink);
        }

        public void OpenContactCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            Process.Start(AttachedView.ContactLink);
        }

        private static string ReleaseNotes
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ReleaseNotes.pdf"); }
        }

        private static string Tutorials
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tutorials"); }
        }

        private static bool CanStart(string target)
        {
            return !string.IsNullOrEmpty(target) && (File.Exists(target) || Directory.Exists(target) || Uri.IsWellFormedUriString(target, UriKind.Absolute));
        }

        private TextBox EditedTextBox()
        {
            return _textBoxEditing && !_configurationCancelable ? Keyboard.FocusedElement as TextBox : null;
        }

        private IUndoManager ProjectUndo()
        {
            return _textBoxEditing || _configurationCancelable ? null : ServiceLocator.Current.GetInstance<IUndoManager>();
        }

        private ICommand Command(string name, Action execute, Func<bool> canExecute)
        {
            ICommand command;
            if (!_commands.TryGetValue(name, out command))
            {
                command = new RelayCommand(p => execute(), p => canExecute());
                _commands.Add(name, command);
            }

            return command;
        }

        private bool CanSave()
        {
            return !ApplicationContext.OperationInProgress && (!CurrentProject.IsDefaultProject || CurrentProject.IsDirty);
        }

        // Saves to the project file and tells ProjectSaved; a busy application saves nothing.
        private SaveProjectResult Save(string path)
        {
            SaveProjectResult result;
            try
            {
                result = string.IsNullOrEmpty(path) ? SaveProjectResult.AccessDenied : ProjectHelper.SaveProject(path);
            }
            catch (UnauthorizedAccessException)
            {
                result = SaveProjectResult.AccessDenied;
            }

            if (result != SaveProjectResult.Busy)
            {
                ProjectSaved?.Invoke(this, new ProjectSavedEventArgs(result, result == SaveProjectResult.Successful ? CurrentProject.FullName : path));
            }

            return result;
        }

        private bool SaveInteractive(bool askFileName)
        {
            var path = askFileName || string.IsNullOrEmpty(CurrentProject.FullName) ? AttachedView.GetNewProjectFullName() : CurrentProject.FullName;
            if (path == null)
            {
                return false;
            }

            if (AttachedView.CanApplyChangesInTheCurrentView())
            {
                AttachedView.AskApplyChangesInTheCurrentView();
            }

            var result = Save(path);
            Report(result);
            AttachedView.SetWindowTitle(CurrentProject.Name);
            return result == SaveProjectResult.Successful;
        }

        private void SaveCopy(string path)
        {
            if (path != null)
            {
                Report(CurrentProject.SaveCopy(path));
            }
        }

        private void Report(SaveProjectResult result)
        {
            if (result != SaveProjectResult.Successful)
            {
                AttachedView.Display(string.Format(CultureInfo.CurrentCulture, LocalizationResources.msgSaveFailed, result), LocalizationResources.dlgQuestionTitle, InformationLevel.Warning);
            }
        }

        // True when the current project may be replaced: saved, not modified, or the user agreed.
        private bool ConfirmCloseCurrent()
        {
            if (!CurrentProject.IsDirty)
            {
                return true;
            }

            switch (AttachedView.Ask(LocalizationResources.msgSaveChanges, LocalizationResources.dlgQuestionTitle, InformationLevel.Question, QuestionResponses.Yes | QuestionResponses.No | QuestionResponses.Cancel))
            {
                case QuestionResponses.Yes:
                    return SaveInteractive(false);
                case QuestionResponses.No:
                    return true;
                default:
                    return false;
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
