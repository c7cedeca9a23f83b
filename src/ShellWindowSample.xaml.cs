/*
 * Hosts the application's main WPF window and the view interface that the main presenter calls
 * back into for dialogs, navigation and file name prompts. The constructor builds the presenter,
 * loads the task tabs from a module configuration file, localises them and binds routed commands,
 * key gestures and F1 help resolvers to presenter methods. OnLoaded then opens or creates the
 * first project, depending on how the application was started or on leftover backup files. Every
 * tab change passes through OnTaskSelectorSelectedTaskChanging, which lets the old tab's views
 * apply or drop pending edits before the new tab's presenters are reactivated. Maximizing is
 * handled by hand through LocalWindowState, OnStateChanged and OnLocationChanged instead of the
 * native maximized state.
 */
namespace JaldeMex.Automation.SoMachineBasic.MainApplication
{
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
    using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService;

    using System;
    using System.IO;
    using System.Diagnostics;
    using System.Linq;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Reflection;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shell;
    using System.Windows.Media.Animation;

    using Microsoft.Practices.ServiceLocation;
    using Microsoft.Win32;

    using Xceed.Wpf.DataGrid;

    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree.ViewModel;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
    using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
    using JaldeMex.Automation.SoMachineBasic.Business.ProjectManagement.Twido.Macros;
    using JaldeMex.Automation.SoMachineBasic.Business.Services;
    using JaldeMex.Automation.SoMachineBasic.Business.Services.DragAndDrop;
    using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
    using JaldeMex.Automation.SoMachineBasic.Catalog.DisplayCatalog;
    using JaldeMex.Automation.SoMachineBasic.Catalog.DisplayCatalog.ViewModel;
    using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Extensions;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
    using JaldeMex.Automation.SoMachineBasic.Entities;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
    using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program;
    using JaldeMex.Automation.SoMachineBasic.MainApplication.Shell;
    using JaldeMex.Automation.SoMachineBasic.Registration.Helpers;
    using JaldeMex.Automation.SoMachineBasic.UI.Controls;
    using JaldeMex.Automation.SoMachineBasic.UI.Controls.AttachedProperties;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Behaviors;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Commissioning;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Properties;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleAskPassword;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioningTree;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioningTree.ViewModels;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCompareProjects;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleHardwareTree;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Trace;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModulePropertiesTree;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModulePropertiesTree.ViewModels;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.View;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleUserAccessManagement;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Popups;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.SystemSettings;
    using JaldeMex.Automation.SoMachineBasic.UI.Presenters;
    using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
    using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree;
    using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;
    using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;

    using DialogBoxHelper = JaldeMex.Automation.SoMachineBasic.Common.CommonControls.DialogBoxHelper;
    using UserSettings = JaldeMex.Automation.SoMachineBasic.Entities.UserSettings;
    using CatalogContext = JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog.CatalogContext;
    using LocalizationResources = JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources;
    using CommonResources = JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
    using System.Windows.Controls.Primitives;
    using System.ServiceModel;
    using System.Threading.Tasks;

    using JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskSelector.ViewModel;
    using JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskSelector;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
    using JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement;
    using JaldeMex.CustomerSoftware.IdqsFoundations.Undo;

    using MessageLevelConvert = JaldeMex.Automation.SoMachineBasic.Entities.Program.MessageLevelConvert;
    using Point = System.Windows.Point;
    using JaldeMex.CustomerSoftware.Pace.Shell.Model;
    using JaldeMex.CustomerSoftware.Pace.Shell.Controls;
    using FontFamily = System.Windows.Media.FontFamily;

    /// <summary>
    /// Interaction logic for ShellWindowSample.xaml
    /// </summary>
#pragma warning disable SA1600 // Elements must be documented
    public partial class ShellWindowSample : Window, IMainView
    {
        #region Constant
        /// <summary>
        /// Key under which per-task view layouts are kept in the user data repository;
        /// LoadViewLayout reads a dictionary from task id to ViewLayout stored under it.
        /// </summary>
        private const string ViewLayoutFileName = "layouts.xml";
        /// <summary>
        /// Joins description and pattern entries in file dialog filters: each filter is written as
        /// description|pattern, and consecutive filters are joined with the same character, so the
        /// whole string alternates text and patterns.
        /// </summary>
        private const string FileTypeSeparator = "|";
        /// <summary>
        /// Task ids compared with the ids of the tasks loaded by the user task manager and with
        /// TaskViewModel.Id. They must match the ids in the module configuration file, or
        /// navigation, help sections, tab status icons and tab enabling no longer find their task.
        /// </summary>
        private const string PropertiesTaskId = @"propertiesTask";
        private const string ProgramTaskId = @"programTask";
        private const string HardwareTaskId = @"configureTask";
        private const string DisplayTaskId = @"displayTask";
        private const string CommissiningTask = @"commissioningTask";
        /// <summary>
        /// Initial size of the print preview popup built by CreatePrintAssistant; the popup stays
        /// resizable, with a minimum of 300 by 300.
        /// </summary>
        private const int PrintWidth = 1024;
        private const int PrintHeight = 768;
        /// <summary>
        /// Initial size of the print settings popup opened by PrintSettingsExecute, which is also
        /// resizable down to 300 by 300.
        /// </summary>
        private const int PrintSetupWidth = 1000;
        private const int PrintSetupHeight = 600;

        #endregion

        #region Public commands
        /// <summary>
        /// Routed commands raised from menus and toolbars; BindingCommands attaches each one to an
        /// Executed handler and, for most of them, a CanExecute handler on this window.
        /// </summary>
        public static readonly RoutedCommand TraceCommand = new RoutedCommand(@"TraceCommand", typeof(ShellToolBarControl));
        public static readonly RoutedCommand SettingsCommand = new RoutedCommand(@"SettingsCommand", typeof(ShellWindowSample));
        public static readonly RoutedCommand SaveAsExampleCommand = new RoutedCommand(@"SaveAsExampleCommand", typeof(ShellWindowSample));
        public static readonly RoutedCommand ExportCurrentProjectAsSoCloudFileCommand = new RoutedCommand(@"ExportCurrentProjectAsSoCloudFileCommand", typeof(ShellWindowSample));
        public static readonly RoutedCommand PrintBomCommand = new RoutedCommand(@"PrintBomCommand", typeof(ShellWindowSample));
        public static readonly RoutedCommand PrintSettingsCommand = new RoutedCommand(@"PrintSettingsCommand", typeof(ShellWindowSample));
        public static readonly RoutedCommand ContextualHelpCommand = new RoutedCommand(@"ContextualHelpCommand", typeof(ShellWindowSample));
        public static readonly RoutedCommand OpenSystemUserGuidesCommand = new RoutedCommand(@"OpenSystemUserGuidesCommand", typeof(ShellWindowSample));
        public static readonly RoutedCommand OpenReleaseNotesCommand = new RoutedCommand(@"OpenReleaseNotesCommand", typeof(ShellWindowSample));
        public static readonly RoutedCommand OpenElearningCommand = new RoutedCommand(@"OpenElearningCommand", typeof(ShellWindowSample));
        public static readonly RoutedCommand OpenTutorialsCommand = new RoutedCommand(@"OpenTutorialsCommand", typeof(ShellWindowSample));
        public static readonly RoutedCommand OpenContactLinkCommand = new RoutedCommand(@"OpenContactLinkCommand", typeof(ShellWindowSample));

        #endregion

        #region Dependency Properties

        /// <summary>
        /// Mirrors the application context's OperationInProgress flag;
        /// ApplicationContextOnPropertyChanged copies the value here, which lets XAML bind to the
        /// busy state through the window.
        /// </summary>
        public static readonly DependencyProperty OperationInProgressProperty = DependencyProperty.Register("OperationInProgress", typeof(bool), typeof(ShellWindowSample), new PropertyMetadata(default(bool)));

        public bool OperationInProgress
        {
            get { return (bool)this.GetValue(OperationInProgressProperty); }
            set { this.SetValue(OperationInProgressProperty, value); }
        }

        public static readonly DependencyProperty IsFullScreenProperty = DependencyProperty.Register("IsFullScreen", typeof(bool), typeof(ShellWindowSample), new PropertyMetadata(false));

        public bool IsFullScreen
        {
            get { return (bool)this.GetValue(IsFullScreenProperty); }
            set { this.SetValue(IsFullScreenProperty, value); }
        }

        /// <summary>
        /// Window state as the application tracks it. OnStateChanged turns every native maximize
        /// back into Normal, so Maximized exists only in this property, and its change callback
        /// saves or restores the normal bounds.
        /// </summary>
        public static readonly DependencyProperty LocalWindowStateProperty = DependencyProperty.Register("LocalWindowState", typeof(WindowState), typeof(ShellWindowSample), new PropertyMetadata(WindowState.Normal, LocalWindowStateChanged));

        public WindowState LocalWindowState
        {
            get { return (WindowState)this.GetValue(LocalWindowStateProperty); }
            set { this.SetValue(LocalWindowStateProperty, value); }
        }

        /// <summary>
        /// Keeps the manual maximize consistent. Going from Normal to Maximized saves the current
        /// bounds in lastNormalRect before OnLocationChanged stretches the window over the screen;
        /// if the window has not been laid out yet (actual size zero) a fixed rectangle is stored
        /// instead, so a later restore never produces a zero-sized window. Going from Minimized to
        /// Maximized skips the save and keeps the bounds stored earlier. Going back to Normal
        /// writes the saved left, top, height and width back.
        /// </summary>
        private static void LocalWindowStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var window = d as ShellWindowSample;
            if (window != null)
            {
                var oldWindowState = (WindowState)e.OldValue;
                var newWindowState = (WindowState)e.NewValue;
                if (newWindowState == WindowState.Maximized)
                {
                    if (oldWindowState == WindowState.Normal)
                    {
                        if (window.ActualHeight == 0 || window.ActualWidth == 0)
                        {
                            window.lastNormalRect = new Rect(78, 78, 1440, 760);
                        }
                        else
                        {
                            window.lastNormalRect = new Rect(window.Left, window.Top, window.ActualWidth, window.ActualHeight);
                        }
                    }

                    // Null sender and arguments are acceptable because OnLocationChanged reads
                    // neither; it only recomputes size and position from the screen the window is
                    // on.
                    window.OnLocationChanged(null, null);
                }
                else if (newWindowState == WindowState.Normal)
                {
                    window.Left = window.lastNormalRect.Left;
                    window.Top = window.lastNormalRect.Top;
                    window.Height = window.lastNormalRect.Height;
                    window.Width = window.lastNormalRect.Width;
                }
            }
        }

        /// <summary>
        /// Header texts of the window; the constructor fills both from localised resources after
        /// the layout has been restored.
        /// </summary>
        public static readonly DependencyProperty HeaderProjectNameProperty = DependencyProperty.Register("HeaderProjectName", typeof(string), typeof(ShellWindowSample), new UIPropertyMetadata(String.Empty));

        public string HeaderProjectName
        {
            get { return (string)this.GetValue(HeaderProjectNameProperty); }
            set { SetValue(HeaderProjectNameProperty, value); }
        }

        public static readonly DependencyProperty HeaderApplicationNameProperty = DependencyProperty.Register("HeaderApplicationName", typeof(string), typeof(ShellWindowSample), new UIPropertyMetadata(String.Empty));

        public string HeaderApplicationName
        {
            get { return (string)this.GetValue(HeaderApplicationNameProperty); }
            set { SetValue(HeaderApplicationNameProperty, value); }
        }

        #endregion

        #region Data Members Declaration

        /// <summary>
        /// Holds the task tabs and their views loaded from the module configuration. Several
        /// navigation methods index its Tasks list by position (0 properties, 1 hardware, 2
        /// program, 3 display, 4 commissioning), so those methods depend on that order in the
        /// configuration.
        /// </summary>
        private readonly UserTaskManager _userTaskManager;
        private readonly MainPresenter _mainPresenter;
        /// <summary>
        /// Per-user application data store; LoadViewLayout reads the saved tab layouts from it
        /// under ViewLayoutFileName.
        /// </summary>
        private readonly UserData _repository = UserData.GetApplicationData(true, false, true);
        private readonly ILogger _logger = LoggerManager.Get("Application");
        /// <summary>
        /// Created in OnLoaded only when the window was started by the external launcher (non-empty
        /// launcher id); OnClosing uses it under the same condition to report the shutdown, and
        /// OnLoaded reports project creation and open results through it.
        /// </summary>
        private GatewayDuplexCallBack _gatewayDuplexCallBack;
        private readonly ICatalogueService _catalogueService;
        private readonly ClipboardListenerService _clipboardListener;
        /// <summary>
        /// Bounds of the window before the manual maximize. LocalWindowStateChanged writes it when
        /// maximizing from Normal and reads it back when returning to Normal.
        /// </summary>
        private Rect lastNormalRect;
        /// <summary>
        /// Resolved at the very end of the constructor; the trace command handlers reach the watch
        /// list controller through it.
        /// </summary>
        private readonly IProgramWorkspaceController _programController;

        #endregion

        /// <summary>
        /// Initialisation
        /// </summary>
        public ShellWindowSample()
        {
            // InitializeComponent must run first, because the named elements used later in the
            // constructor, such as taskSelector, are created by it.
            InitializeComponent();

            // User settings are initialised before anything reads them, and an empty DLL verifier
            // level is then given a default value so later readers always see a non-empty setting.
            UserDataHelper.InitializeUserSettings();

            if (string.IsNullOrEmpty(Entities.UserSettings.Instance.DllVerifierLevel))
            {
                Entities.UserSettings.Instance.DllVerifierLevel = "Advisory";
            }

            _userTaskManager = new UserTaskManager();
            // Both handlers keep the manual maximize in place: OnLocationChanged re-fits the
            // window to its screen after every move, and OnSizeChanged enforces the minimum size
            // that OnLocationChanged sets while maximized.
            SizeChanged += OnSizeChanged;
            LocationChanged += OnLocationChanged;

            // prefetch will be reduced to 10 Hz for the movement of the arrows in LD editor view.
            Timeline.DesiredFrameRateProperty.OverrideMetadata(typeof(Timeline), new FrameworkPropertyMetadata { DefaultValue = 10 });

            // Services come from the service locator, so the container has to be configured before
            // this window is constructed.
            _catalogueService = ServiceLocator.Current.GetInstance<ICatalogueService>();
            // The clipboard listener is only created here; it starts in OnLoaded and is stopped
            // and restarted around closing.
            _clipboardListener = new ClipboardListenerService(this);

            Focusable = true;

            // The presenter gets this window as its view, and the same view is handed to
            // ProjectHelper and to the connection presenter, so every part reports back to one
            // window.
            _mainPresenter = new MainPresenter { AttachedView = this };
            ProjectHelper.AttachedView = _mainPresenter.AttachedView;
            ConnectionPresenter.Instance.MainController = _mainPresenter;

            // Property changes of the application context drive the busy flag and the taskbar
            // progress shown by this window.
            _mainPresenter.ApplicationContext.PropertyChanged += ApplicationContextOnPropertyChanged;

            // Check if SoMachineBasic is called from SoMachineOne
            if (GlobalSettings.SoMachineOneLauncherId != Guid.Empty && !string.IsNullOrEmpty(GlobalSettings.FileFullPath))
            {
                // When the launcher passes a file, the title shows the file name without its
                // extension, for example Pump.smbp shows Pump, and catalogue drag and drop is
                // switched off; every other start switches it on.
                var projectName = Path.GetFileNameWithoutExtension(GlobalSettings.FileFullPath);
                _mainPresenter.AttachedView.SetWindowTitle(projectName);

                CatalogContext.ActivateDragAndDrop = false;
            }
            else
            {
                CatalogContext.ActivateDragAndDrop = true;
            }

            // PresenterHelper and the window's DataContext point to the same presenter instance,
            // so helper lookups and XAML bindings see the same state.
            PresenterHelper.Presenter = _mainPresenter;

            DataContext = _mainPresenter;

            // The start menu shows the example projects of the presenter's sample list.
            _mainPresenter.CreateSampleProjectsList();

            // The module configuration file name comes from the application settings and is
            // combined with the application directory. If the file is missing, only an error is
            // logged and Load is not called, so the task list is not filled from it and the
            // following steps run without those tasks.
            var moduleConfigFilePath = ConfigurationManager.AppSettings["ModuleConfigurationFile"];

            var modulesConfigFile =
                new FileInfo(Path.Combine(GlobalSettings.MainApplicationDirectory, moduleConfigFilePath));

            if (File.Exists(modulesConfigFile.FullName))
            {
                _logger.LogInfo("Modules configuration file: {0}", modulesConfigFile);
                _userTaskManager.Load(modulesConfigFile);
            }
            else
            {
                _logger.LogError("File not found: {0}", modulesConfigFile);
            }

            // The order of the next steps matters: names can only be localised and layouts
            // restored after Load has filled the task list, and the command bindings need the
            // presenter built above.
            SetTaskNameResource();

            BindingCommands();

            // The task selector shows the tasks of the objective with id mainObjective; the
            // handler subscribed right after clears the undo stack on every tab change.
            var mainObjective = _userTaskManager.GetObjective("mainObjective");
            taskSelector.Objective = mainObjective;
            taskSelector.SelectedTaskChanged += OnSelectedTaskChanged;

            LoadViewLayout();

            HeaderProjectName = CommonResources.LocalizationResources.HeaderBarProjectName;
            HeaderApplicationName = CommonResources.LocalizationResources.HeaderBarApplicationName;

            Loaded += OnLoaded;

            taskSelector.SelectedTaskChanging += OnTaskSelectorSelectedTaskChanging;
            // The hardware tab is recorded as current before any tab change has run, and watch
            // list monitoring starts for the hardware tab with the connected flag false.
            _mainPresenter.CurrentTabItem = HardwareTaskId;

            WatchListHelper.Instance.MonitorTab(ApplicationTab.Hardware, false);
            // A running debug host process counts as a running gateway and is only logged;
            // otherwise the gateway service is checked and started if needed, and the outcome
            // decides whether the gateway manager is checked.
            var processList = Process.GetProcessesByName(@"JaldeMex.SoMachineBasic.ServicesDebugHost");

            var isGatewayRunning = processList.Any();
            if (isGatewayRunning)
            {
                _logger.LogInfo("ServiceDebugHost is running");
            }
            else
            {
                isGatewayRunning = GatewayServiceHelper.CheckRunningAndTryToStart();
            }

            // A missing or unparsable ActivateGatewayManager setting leaves the flag false, so the
            // gateway manager is checked only when the setting is true and the gateway is running.
            Boolean.TryParse(System.Configuration.ConfigurationManager.AppSettings["ActivateGatewayManager"], out var activateGatewayManager);
            if (isGatewayRunning)
            {
                if (activateGatewayManager)
                {
                    CheckGatewayManagerStarted();
                }
            }

            _programController = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
        }


        /// <summary>
        /// Replaces each task's name and description, which hold resource keys, with the localised
        /// strings for the current UI culture; a key missing from the resources yields null. View
        /// names and descriptions are written through the private viewName and viewDescription
        /// fields found by reflection on the type of the task's first view, so each task needs at
        /// least one view and all its views are written through that type's fields. When a field is
        /// not found, that text keeps the resource key.
        /// </summary>
        private void SetTaskNameResource()
        {
            foreach (var userTask in _userTaskManager.Tasks)
            {
                // Each task is cast to the shell's concrete UserTask type so its Name and
                // Description can be set.
                var task = (JaldeMex.CustomerSoftware.Pace.Shell.Model.UserTask)userTask;

                // set title
                task.Name = CommonResources.LocalizationResources.ResourceManager.GetString(task.Name, CultureInfo.CurrentUICulture);

                // set description
                task.Description = CommonResources.LocalizationResources.ResourceManager.GetString(task.Description, CultureInfo.CurrentUICulture);

                // Set text and description in views
                var viewType = task.AvailableViews[0].GetType();
                var viewNameFieldInfo = viewType.GetField(@"viewName", BindingFlags.NonPublic | BindingFlags.Instance);
                var viewDescriptionFieldInfo = viewType.GetField(@"viewDescription", BindingFlags.NonPublic | BindingFlags.Instance);

                foreach (var view in task.AvailableViews)
                {
                    if (viewNameFieldInfo != null)
                    {
                        viewNameFieldInfo.SetValue(view, CommonResources.LocalizationResources.ResourceManager.GetString(view.ViewName, CultureInfo.CurrentUICulture));
                    }

                    if (viewDescriptionFieldInfo != null)
                    {
                        viewDescriptionFieldInfo.SetValue(view, CommonResources.LocalizationResources.ResourceManager.GetString(view.Description, CultureInfo.CurrentUICulture));
                    }
                }
            }
        }

        /// <summary>
        /// Asks the gateway manager service, through its generated service client, to start the
        /// manager if it is not running, passing the Windows session id of this process; the proxy
        /// is closed right after the single call.
        /// </summary>
        private static void CheckGatewayManagerStarted()
        {
            var proxy = new GatewayManagerSpyServiceReference.GatewayManagerSpyServiceClient();
            proxy.StartGatewayManagerIfNotRunning(Process.GetCurrentProcess().SessionId);
            proxy.Close();
        }

        /// <summary>
        /// This method manage the Windows taskbar.
        /// </summary>
        /// <param name="sender">.</param>
        /// <param name="e">.</param>
        private void OnLocationChanged(object sender, EventArgs e)
        {
            // WpfScreen resolves the monitor that holds this window, so with several monitors the
            // window is fitted to the one it is on.
            var screen = WpfScreen.GetWpfScreen(this);
            var screenSize = screen.WorkingArea;

            // Equality of working area and device bounds selects the taskbar-aware branch;
            // otherwise the area simply grows by 7 on each side. Example for that other case: a
            // working area of 1920 by 1040 at 1920,0 becomes 1934 by 1054 at 1913,-7.
            if (screenSize == screen.DeviceBounds)
            {
                // the WpfScreen.WorkingArea property contains the taskbar effect.

                var taskbarPosition = WpfScreen.GetTaskbarPosition();

                // A taskbar taller than it is wide stands on the left or right: the area grows by
                // 14 in height and 6 in width, moves up by 7, and moves right by 1 when the
                // taskbar is at x 0 or left by 7 otherwise. For a top or bottom taskbar the roles
                // swap: 6 more height, 14 more width, 7 to the left, and 1 down when it is at y 0
                // or 7 up otherwise.
                if (taskbarPosition.Height > taskbarPosition.Width)
                {
                    // we manage the left and right taskbar
                    screenSize.Height += 14;
                    screenSize.Width += 6;
                    screenSize.Y -= 7;

                    if (taskbarPosition.Left == 0)
                    {
                        screenSize.X += 1;
                    }
                    else
                    {
                        screenSize.X -= 7;
                    }
                }
                else
                {
                    // we manage the top and bottom taskbar
                    screenSize.Height += 6;
                    screenSize.Width += 14;
                    screenSize.X -= 7;

                    if (taskbarPosition.Y == 0)
                    {
                        screenSize.Y += 1;
                    }
                    else
                    {
                        screenSize.Y -= 7;
                    }
                }
            }
            else
            {
                // Multi-screen that is not the primary screen.
                screenSize.X -= 7;
                screenSize.Y -= 7;
                screenSize.Height += 14;
                screenSize.Width += 14;
            }

            // While maximized, minimum and maximum size are both pinned to the computed area so
            // the user cannot resize the window; otherwise the limits go back to none. Each
            // property is assigned only when its value differs, because size and position changes
            // raise SizeChanged or LocationChanged again and lead back into these handlers.
            if (LocalWindowState == WindowState.Maximized)
            {
                if (MaxHeight != screenSize.Height)
                {
                    MaxHeight = screenSize.Height;
                }

                if (MaxWidth != screenSize.Width)
                {
                    MaxWidth = screenSize.Width;
                }

                MinHeight = MaxHeight;
                MinWidth = MaxWidth;
            }
            else
            {
                if (MaxHeight != double.PositiveInfinity)
                {
                    MaxHeight = double.PositiveInfinity;
                }

                if (MaxWidth != double.PositiveInfinity)
                {
                    MaxWidth = double.PositiveInfinity;
                }

                MinHeight = 0d;
                MinWidth = 0d;
            }

            // Position and size are forced onto the computed area only while maximized; in the
            // normal state the window keeps whatever bounds it has.
            if (LocalWindowState == WindowState.Maximized)
            {
                if (Left != screenSize.X)
                {
                    Left = screenSize.X;
                }

                if (Top != screenSize.Y)
                {
                    Top = screenSize.Y;
                }

                if (Height != MaxHeight)
                {
                    Height = MaxHeight;
                }

                if (Width != MaxWidth)
                {
                    Width = MaxWidth;
                }
            }
        }

        /// <summary>
        /// Pushes the window back to MinHeight or MinWidth when its actual size drops below them.
        /// During the manual maximize those minimums equal the screen area, so the maximized window
        /// snaps back if something shrinks it; in the normal state they are zero and nothing
        /// happens.
        /// </summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.HeightChanged && ActualHeight < MinHeight)
            {
                Height = MinHeight;
            }

            if (e.WidthChanged && ActualWidth < MinWidth)
            {
                Width = MinWidth;
            }
        }

        /// <summary>
        /// Keeps the view container showing the task selected in the task selector; a null
        /// selection leaves the container as it is. OnLoaded also calls it once directly, with null
        /// arguments, to apply the initial selection.
        /// </summary>
        private void TaskselectorSelectedTaskChanged(object sender, RoutedEventArgs e)
        {
            var taskSelected = taskSelector.TaskSelected;

            if (taskSelected != null)
            {
                container.SelectedTask = taskSelected;
            }

            // If there is a tooltip on the task selector, restore the cursor after task selector loses mouse capture
            JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input.SECursor.OverrideCursor = null;
        }

        /// <summary>
        /// Handles a close requested from outside the window. The close is cancelled only when the
        /// presenter allows closing but CloseExecuteFromOutside reports failure; when closing is
        /// not allowed at all, or there is no presenter, the event arguments are left unchanged.
        /// </summary>
        public void CloseFromOutside(object sender, CancelEventArgs e)
        {
            if (_mainPresenter != null)
            {
                if (_mainPresenter.CloseCanExecute(null))
                {
                    e.Cancel = !_mainPresenter.CloseExecuteFromOutside(null, null);
                }
            }
        }

        /// <summary>
        /// Runs once the window is loaded and its visual tree exists. It links the task selector to
        /// the view container, starts the clipboard listener, opens or creates the first project
        /// according to how the application was started, then adds tab status icons and checks
        /// protection status and the licence reminder.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The selection handler is attached and the container filled before the direct call
            // below, so the container shows the initially selected task at once.
            taskSelector.SelectedTaskChanged += TaskselectorSelectedTaskChanged;

            container.SetTasks(_userTaskManager.Tasks);
            TaskselectorSelectedTaskChanged(null, null);

            // At start, all wrappers should be hidden.
            var views = TreeHelper.FindVisualChildren<ContainerElementViewControl>(this);

            // Hide other views.
            views.ForEach(elem => elem.HideOnLoaded = true);

            // Listening starts only after loading; OnClosing stops it and starts it again when
            // closing is cancelled.
            _clipboardListener.StartListening();

            // Check if SoMachineBasic is called from SoMachineOne
            if (GlobalSettings.SoMachineOneLauncherId != Guid.Empty)
            {
                // Started by the external launcher: results are reported back through the callback
                // object. With a device type, a new project is created for that device; without
                // one, the given file is opened. After any failed outcome FileFullPath is cleared,
                // so later code does not treat the file as the open project.
                _gatewayDuplexCallBack = new GatewayDuplexCallBack(_mainPresenter);
                if (!string.IsNullOrEmpty(GlobalSettings.FileFullPath))
                {
                    var file = new FileInfo(GlobalSettings.FileFullPath);

                    if (!string.IsNullOrEmpty(GlobalSettings.DeviceType))
                    {
                        // No project was found for this configuration, we create a new one

                        var resultNew = _mainPresenter.NewProject(GlobalSettings.DeviceType, file, true, false);
                        // The result is reported before it is checked, so the launcher also learns
                        // about failures; only ProjectFoundAndSameDeviceFound keeps the path.
                        _gatewayDuplexCallBack.NotifyCreateProjectResult(resultNew, file.FullName, GlobalSettings.DeviceType);

                        // As no project has been open, we try to open a Normal one with no Device Type
                        if (resultNew != FoundDeviceStatus.ProjectFoundAndSameDeviceFound)
                        {
                            GlobalSettings.FileFullPath = string.Empty;
                        }
                    }
                    else
                    {
                        var result = _mainPresenter.OpenFile(file, true);
                        // The CPU reference sent with the result is read from the current project
                        // whatever the open result was.
                        _gatewayDuplexCallBack.NotifyOpenProjectResult(result, file.FullName,
                                                                       SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.Reference);

                        // If the loading is not successfull, we open a new project
                        if (result != OpenFileResult.Successful)
                        {
                            GlobalSettings.FileFullPath = string.Empty;
                        }
                    }

                }
                else
                {
                    // Started by the launcher without a file: an empty new project is created and
                    // no result is reported.
                    _mainPresenter.NewProject();
                }
            }
            else if (!string.IsNullOrEmpty(GlobalSettings.FileFullPath))
            {
                //open project if it is started from application file association
                var file = new FileInfo(GlobalSettings.FileFullPath);

                // Started through a file association: the file is opened with false as the second
                // argument, and a failure clears the path as in the launcher case.
                var result = _mainPresenter.OpenFile(file, false);

                if (result != OpenFileResult.Successful)
                {
                    GlobalSettings.FileFullPath = string.Empty;
                }
            }
            else
            {
                // Normal start with no file: leftover autosave backups are offered in a fixed-size
                // modal popup. When the user picks one and it opens, the project is detached from
                // the backup location (empty full name, released) and the backup file is deleted;
                // when opening fails, the backup file stays on disk.
                var filesFound = AutoSaveProjectService.ListBackupFiles();

                if (filesFound.Any())
                {
                    var presenter = new BackupFoundPresenter(filesFound);
                    var pw = new PopupWindows { Owner = Application.Current.MainWindow, WindowStyle = WindowStyle.None, Height = 500, Width = 800, ResizeMode = ResizeMode.NoResize, WindowStartupLocation = WindowStartupLocation.CenterOwner, Title = CommonResources.LocalizationResources.BackupFilesFoundTitle };
                    pw.PopupContent = new BackupFoundView(pw) { DataContext = presenter };
                    HelpSubscriptionHelper.SubscribeF1ToHelp(pw);
                    pw.ShowDialog();
                    this.Focus();
                    if (presenter.ToOpen != null)
                    {
                        var result = _mainPresenter.OpenFile(presenter.ToOpen, false);
                        if (result == OpenFileResult.Successful)
                        {
                            _mainPresenter.CurrentProject.FullName = string.Empty;
                            _mainPresenter.CurrentProject.ReleaseProject();
                            presenter.ToOpen.Delete();
                        }
                    }
                }
            }

            //start auto save service
            if (GlobalSettings.SoMachineOneLauncherId == Guid.Empty)
            {
                AutoSaveProjectService.Instance.Start();
            }

            // Try to initialize SwCompiler at startup if current project is Default (not opened).
            if (_mainPresenter.CurrentProject.IsDefaultProject)
            {
                _mainPresenter.InitSwCompiler();
            }

            // Select the first view in activate mode
            if (taskSelector.TaskSelected != null)
            {
                // Stops at the first view that is either a program workspace or a program data
                // tree, in AvailableViews order, and activates only that presenter; the other
                // views of the task stay inactive until a tab change activates them.
                foreach (var view in taskSelector.TaskSelected.AvailableViews)
                {
                    var view1 = view.Module as ModuleProgramWorkspaceView;
                    var view2 = view.Module as ModuleProgramDataTreeView;
                    if (view1 != null)
                    {
                        view1.Presenter.IsActive = true;
                        break;
                    }

                    if (view2 != null)
                    {
                        view2.Presenter.IsActive = true;
                        break;
                    }
                }
            }

            // Adds a status icon to the grid inside each task tab, chosen by the task id and bound
            // to the main presenter. Tabs without a TaskViewModel or without a grid get no icon,
            // and an id matching none of the five constants gets none either.
            var taskSelectorTaskItems = TreeHelper.FindVisualChildren<TabItem>(taskSelector);
            foreach (var taskSelectorTaskItem in taskSelectorTaskItems)
            {
                var taskViewModel = taskSelectorTaskItem.DataContext as TaskViewModel;

                if (taskViewModel != null)
                {
                    var grid = TreeHelper.FindVisualChild<Grid>(taskSelectorTaskItem);
                    if (grid != null)
                    {
                        if (taskViewModel.Id == ProgramTaskId)
                        {
                            var programTabStatus = new ProgramTabStatusIcon { DataContext = _mainPresenter };
                            grid.Children.Add(programTabStatus);
                        }
                        else if (taskViewModel.Id == HardwareTaskId)
                        {
                            var hardwareTabStatus = new HardwareTabStatusIcon { DataContext = _mainPresenter };
                            grid.Children.Add(hardwareTabStatus);
                        }
                        else if (taskViewModel.Id == PropertiesTaskId)
                        {
                            var propertiesTabStatus = new PropertiesTabStatusIcon { DataContext = _mainPresenter };
                            grid.Children.Add(propertiesTabStatus);
                        }
                        else if (taskViewModel.Id == DisplayTaskId)
                        {
                            var displayTabStatus = new DisplayTabStatusIcon { DataContext = _mainPresenter };
                            grid.Children.Add(displayTabStatus);
                        }
                        else if (taskViewModel.Id == CommissiningTask)
                        {
                            var commissioningTabStatus = new CommissioningTabStatusIcon { DataContext = _mainPresenter };
                            grid.Children.Add(commissioningTabStatus);
                        }
                    }
                }
            }

            // The behaviour instance is only used to subscribe OnTextBoxEditionChanging, which
            // forwards text box edition changes to the presenter's undo and redo handling.
            var textBoxEditionManagement = new TextBoxEditionBehaviour();
            textBoxEditionManagement.TextBoxEditionChanging += OnTextBoxEditionChanging;

            // Invalid project protection takes priority; application protection is checked only
            // when project protection is valid, so at most one of the two views is opened at
            // start.
            if (MessageLevelConvert.IsProjectProtectionInvalid(_mainPresenter.ApplicationContext.GlobalPropertiesStatus))
            {
                NavigateToProjectProtectionView();
            }
            else if (MessageLevelConvert.IsApplicationProtectionInvalid(_mainPresenter.ApplicationContext.GlobalPropertiesStatus))
            {
                NavigateToApplicationProtectionView();
            }

            //Check license 
            var lastCheck = UserDataHelper.RetrieveLastLicenseCheck();
            // The reminder fires when the whole days since the last stored check exceed the
            // configured count: with a setting of 30, 31 days triggers it and 30 does not. A
            // missing or non-numeric setting disables it. The new check time is stored before
            // anything is shown, so the reminder comes at most once per period, and the dialog
            // opens only for an unregistered installation.
            var timeSpan = DateTime.Now - lastCheck;
            var reminderDays = System.Configuration.ConfigurationManager.AppSettings["Licensing.ReminderDays"];
            if (int.TryParse(reminderDays, out var maxDays) && timeSpan.Days > maxDays)
            {
                UserDataHelper.StoreLastLicenseCheck(DateTime.Now);

                //Open Licence Windows
                if (!_mainPresenter.ApplicationStartViewModel.IsRegistered)
                {
                    _mainPresenter.ApplicationStartViewModel.AboutCommandExecute();
                }
            }
        }

        /// <summary>
        /// Turns a native maximize into the manual one: WindowState goes back to Normal and
        /// LocalWindowState becomes Maximized, whose callback saves the bounds and stretches the
        /// window. Setting WindowState here calls this override again with Normal, which matches no
        /// case. Minimizing the window also minimizes the simulator.
        /// </summary>
        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);
            switch (this.WindowState)
            {
                case WindowState.Maximized:
                    WindowState = WindowState.Normal;
                    LocalWindowState = WindowState.Maximized;
                    break;
                case WindowState.Minimized:
                    _mainPresenter.ConnectionPresenterAccess.ForceMinimizeSimulator();
                    break;
            }
        }

        /// <summary>
        /// A minimized window is restored before closing, and the clipboard listener is stopped
        /// before the base class raises the Closing event; the branches after it react to whether
        /// any handler cancelled the close.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (this.WindowState == WindowState.Minimized)
            {
                this.WindowState = WindowState.Normal;
            }
            _clipboardListener.StopListening();
            base.OnClosing(e);
            if (e.Cancel)
            {
                // The window stays open, so it follows the clipboard again.
                _clipboardListener.StartListening();
            }
            else if (GlobalSettings.SoMachineOneLauncherId != Guid.Empty)
            {
                // The launcher is told about the shutdown after base processing, once no handler
                // cancelled it.
                _gatewayDuplexCallBack.NotifyClientShutDown();
            }
        }

        #region IMainView

        /// <summary>
        /// Formats the title from the localised template, with the given name as its only argument.
        /// </summary>
        public void SetWindowTitle(string fileName)
        {
            Title = string.Format(CultureInfo.CurrentCulture, CommonResources.LocalizationResources.ApplicationTitleTemplateOld, fileName);
        }

        /// <summary>
        /// Shows a warning only for an invalid path, a forbidden DTD or a project that is already
        /// open; every other result shows nothing here.
        /// </summary>
        public void WarnThatProjectOpenFail(OpenFileResult result)
        {
            switch (result)
            {
                case OpenFileResult.InvalidFilePathArgument:
                    Display(Business.Resources.LocalizationResources.InvalidFilePath, CommonResources.LocalizationResources.warningMessageTitle, InformationLevel.Warning);
                    break;
                case OpenFileResult.DtdForbidden:
                    Display(Business.Resources.LocalizationResources.DtdProhibitedErrorMessage, CommonResources.LocalizationResources.warningMessageTitle, InformationLevel.Warning);
                    break;
                case OpenFileResult.ProjectAlreadyOpenned:
                    Display(Business.Resources.LocalizationResources.dlgMsgAlreadyOpennedProject, CommonResources.LocalizationResources.warningMessageTitle, InformationLevel.Warning);
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Setups binding between commands defined in main presenter and the view.
        /// </summary>
        private void BindingCommands()
        {
            // Key releases are forwarded to the views of the current tab, found through the
            // presenter's CurrentTabItem id. Keys typed into a TextBox are skipped so text input
            // is not taken as editor shortcuts. Program workspace and editor views receive the key
            // only when offline or when the connection allows program editing, and only while the
            // keyboard has an active input source.
            KeyUp += (s, e) =>
                {
                    if (e.OriginalSource is TextBox)
                    {
                        return;
                    }

                    var currentTask =
                        _userTaskManager.Tasks.FirstOrDefault(t => t.Id == _mainPresenter.CurrentTabItem);
                    if (currentTask != null)
                    {
                        // just to pass the key event to available views
                        foreach (var view in currentTask.AvailableViews)
                        {
                            //custom ladder key down
                            var programView = view.Module as ModuleProgramWorkspaceView;
                            if (programView != null && programView.Presenter != null && Keyboard.PrimaryDevice.ActiveSource != null)
                            {
                                if (!_mainPresenter.ApplicationContext.IsConnected ||
                                    _mainPresenter.ApplicationContext.CanEditProgram)
                                {
                                    programView.Presenter.ExternKeyCommand(e);
                                }
                            }

                            //custom ladder key down
                            var editorView = view.Module as ModuleEditorView;
                            if (editorView != null)
                            {
                                if (!_mainPresenter.ApplicationContext.IsConnected ||
                                    _mainPresenter.ApplicationContext.CanEditProgram)
                                {
                                    if (Keyboard.PrimaryDevice.ActiveSource != null)
                                    {
                                        editorView.PropagateExternalKey(e);
                                    }
                                }
                            }
                        }
                    }
                };

            // Standard application commands and the custom routed commands are bound to presenter
            // or window handlers. A binding with no CanExecute handler, such as Help, is treated
            // by WPF as executable whenever it has an Executed handler. Print, bill of materials
            // and print settings share PrintCanExecute.
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Save, _mainPresenter.SaveExecute,
                _mainPresenter.SaveCanExecute));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.SaveAs, _mainPresenter.SaveAsExecute,
                _mainPresenter.SaveAsCanExecute));
            CommandBindings.Add(new CommandBinding(SaveAsExampleCommand, _mainPresenter.SaveAsExampleExecute,
                _mainPresenter.SaveAsExampleCanExecute));
            CommandBindings.Add(new CommandBinding(ExportCurrentProjectAsSoCloudFileCommand, _mainPresenter.ExportCurrentProjectAsSoCloudFileExecute,
                _mainPresenter.ExportCurrentProjectAsSoCloudFileCanExecute));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Close, _mainPresenter.CloseExecute,
                _mainPresenter.CloseCanExecute));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Undo, _mainPresenter.UndoExecute,
                _mainPresenter.UndoCanExecute));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Redo, _mainPresenter.RedoExecute,
                _mainPresenter.RedoCanExecute));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.New, _mainPresenter.NewExecute,
                _mainPresenter.NewCanExecute));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Open, _mainPresenter.OpenExecute,
                _mainPresenter.OpenCanExecute));
            CommandBindings.Add(new CommandBinding(SettingsCommand, SettingsExecute, SettingsCanExecute));
            CommandBindings.Add(new CommandBinding(TraceCommand, TraceExecute, TraceCanExecute));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Copy, _mainPresenter.CopyExecute, _mainPresenter.CopyCanExecute));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Cut, _mainPresenter.CutExecute, _mainPresenter.CutCanExecute));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, _mainPresenter.PasteExecute, _mainPresenter.PasteCanExecute));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Help, HelpSubscriptionHelper.StartHelpExecute));
            CommandBindings.Add(new CommandBinding(ContextualHelpCommand, HelpSubscriptionHelper.OpenContextualHelpCommandExecute));
            CommandBindings.Add(new CommandBinding(OpenSystemUserGuidesCommand, HelpSubscriptionHelper.OpenSystemUserGuidesCommandExecute));
            CommandBindings.Add(new CommandBinding(OpenReleaseNotesCommand, _mainPresenter.OpenReleaseNotesCommandExecute, _mainPresenter.OpenReleaseNotesCommandCanExecute));
            CommandBindings.Add(new CommandBinding(OpenElearningCommand, _mainPresenter.OpenElearningCommandExecute, _mainPresenter.OpenElearningCommandCanExecute));
            CommandBindings.Add(new CommandBinding(OpenTutorialsCommand, _mainPresenter.OpenTutorialsCommandExecute, _mainPresenter.OpenTutorialsCommandCanExecute));
            CommandBindings.Add(new CommandBinding(OpenContactLinkCommand, _mainPresenter.OpenContactCommandExecute, _mainPresenter.OpenContactCommandCanExecute));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Print, PrintExecute, PrintCanExecute));
            CommandBindings.Add(new CommandBinding(PrintBomCommand, PrintBomExecute, PrintCanExecute));
            CommandBindings.Add(new CommandBinding(PrintSettingsCommand, PrintSettingsExecute, PrintCanExecute));
            // Gestures: Alt+F4 and Ctrl+Q close, Alt+Left and Alt+Right move between available
            // tabs, Ctrl with G, H, J, K, L, M, T, W or B call the presenter's connection and
            // simulator commands, Ctrl+F searches, F11 toggles full screen and Ctrl+F11 the rung
            // information. Reading SwitchToLeftTabCommand here creates its lazy RelayCommand.
            InputBindings.Add(new KeyBinding(ApplicationCommands.Close, Key.F4, ModifierKeys.Alt));
            InputBindings.Add(new KeyBinding(ApplicationCommands.Close, Key.Q, ModifierKeys.Control));
            InputBindings.Add(new KeyBinding(SwitchToLeftTabCommand, Key.Left, ModifierKeys.Alt));
            InputBindings.Add(new KeyBinding(SwitchToRightTabCommand, Key.Right, ModifierKeys.Alt));
            InputBindings.Add(new KeyBinding(_mainPresenter.CallConnectAndCompileCommand, Key.G, ModifierKeys.Control));
            InputBindings.Add(new KeyBinding(_mainPresenter.CallDisconnectCommand, Key.H, ModifierKeys.Control));
            InputBindings.Add(new KeyBinding(_mainPresenter.CallDownloadCommand, Key.J, ModifierKeys.Control));
            InputBindings.Add(new KeyBinding(_mainPresenter.CallUploadCommand, Key.K, ModifierKeys.Control));
            InputBindings.Add(new KeyBinding(_mainPresenter.CallStopCommand, Key.L, ModifierKeys.Control));
            InputBindings.Add(new KeyBinding(_mainPresenter.CallRunCommand, Key.M, ModifierKeys.Control));
            InputBindings.Add(new KeyBinding(_mainPresenter.CallInitCommand, Key.T, ModifierKeys.Control));
            InputBindings.Add(new KeyBinding(_mainPresenter.CallStopSimulatorCommand, Key.W, ModifierKeys.Control));
            InputBindings.Add(new KeyBinding(_mainPresenter.CallRunSimulatorCommand, Key.B, ModifierKeys.Control));
            InputBindings.Add(new KeyBinding(new RelayCommand(SearchExecute), Key.F, ModifierKeys.Control));
            InputBindings.Add(new KeyBinding(_mainPresenter.FullScreenCommand, Key.F11, ModifierKeys.None));
            InputBindings.Add(new KeyBinding(_mainPresenter.HideRungsInformationsCommand, Key.F11, ModifierKeys.Control));
            BindHelp();
        }

        #region HelpSubscription

        /// <summary>
        /// Subscribes F1 on the window and registers, per control type, a resolver that fills the
        /// help section id from the element under the help request; the resolvers below read the
        /// element's DataContext or name.
        /// </summary>
        private void BindHelp()
        {
            HelpSubscriptionHelper.SubscribeF1ToHelp(this);

            HelpSubscriptionHelper.RegisterType(typeof(ListBoxItem), ListBoxTarget);
            HelpSubscriptionHelper.RegisterType(typeof(TreeViewItem), TreeViewTarget);
            HelpSubscriptionHelper.RegisterType(typeof(ListViewItem), ListViewTarget);
            HelpSubscriptionHelper.RegisterType(typeof(System.Windows.Shapes.Rectangle), RectangleTarget);
            HelpSubscriptionHelper.RegisterType(typeof(AccordionItem), AccordionTarget);
            HelpSubscriptionHelper.RegisterType(typeof(CustomLadderFunctionBlock), LadderFunctionBlockTarget);
            HelpSubscriptionHelper.RegisterType(typeof(CustomLadderContactOrCoil), LadderContactOrCoilTarget);
        }

        /// <summary>
        /// Tree items pick their section by view model type: hardware items need a computed
        /// section, the other known types carry their own HelpSection. Any other data context
        /// leaves the section id untouched.
        /// </summary>
        private void TreeViewTarget(object sender, HelpSectionEventArgs e)
        {
            if (sender is TreeViewItem)
            {
                object dataContext = ((TreeViewItem)sender).DataContext;
                if (dataContext is PropertiesTreeItemViewModel)
                {
                    PropertiesTreeItemViewModel itemViewModel = (PropertiesTreeItemViewModel)dataContext;
                    e.SectionId = itemViewModel.HelpSection;
                }
                else if (dataContext is HardwareTreeItemViewModel)
                {
                    e.SectionId = GetHelpSectionForHardwareTree((HardwareTreeItemViewModel)dataContext);
                }
                else if (dataContext is SystemSettingsTreeItemViewModel)
                {
                    SystemSettingsTreeItemViewModel itemViewModel = (SystemSettingsTreeItemViewModel)dataContext;
                    e.SectionId = itemViewModel.HelpSection;
                }
                else if (dataContext is CommissioningTreeItemViewModel)
                {
                    CommissioningTreeItemViewModel itemViewModel = (CommissioningTreeItemViewModel)dataContext;
                    e.SectionId = itemViewModel.HelpSection;
                }
                else if (dataContext is DisplayTreeItemViewModel)
                {
                    DisplayTreeItemViewModel itemViewModel = (DisplayTreeItemViewModel)dataContext;
                    e.SectionId = itemViewModel.HelpSection;
                }
            }
        }

        /// <summary>
        /// Task tabs map through their task id, and program tree items bring their own section;
        /// other list items leave the id untouched.
        /// </summary>
        private void ListBoxTarget(object sender, HelpSectionEventArgs e)
        {
            if (sender is ListBoxItem)
            {
                var dataContext = ((ListBoxItem) sender).DataContext;
                if (dataContext is TaskViewModel)
                {
                    e.SectionId = GetHelpSectionForApplicationTab((TaskViewModel) dataContext);
                }
                else if (dataContext is ProgramTreeItemViewModel)
                {
                    var itemViewModel = (ProgramTreeItemViewModel) dataContext;
                    e.SectionId = itemViewModel.HelpSection;
                }
            }
        }

        /// <summary>
        /// Catalogue items use their product reference directly as the section id.
        /// </summary>
        private void ListViewTarget(object sender, HelpSectionEventArgs e)
        {
            if (sender is ListViewItem)
            {
                var dataContext = ((ListViewItem) sender).DataContext;
                if (dataContext is CatalogItemViewModel)
                {
                    var itemViewModel = (CatalogItemViewModel) dataContext;
                    e.SectionId = itemViewModel.Reference;
                }
            }
        }

        /// <summary>
        /// Rectangles bound to a task tab resolve exactly like the tab itself.
        /// </summary>
        private void RectangleTarget(object sender, HelpSectionEventArgs e)
        {
            var rectangle = sender as System.Windows.Shapes.Rectangle;
            if (rectangle != null && rectangle.DataContext is TaskViewModel)
            {
                e.SectionId = GetHelpSectionForApplicationTab((TaskViewModel)rectangle.DataContext);
            }
        }

        /// <summary>
        /// Catalogue accordion sections are matched by substrings of the element name in a fixed
        /// order, and the first match wins: a name containing both ControllerM200 and TMC gives
        /// CatalogueM200. Names that reach the TMC test give CatalogueTMCR2 when they also contain
        /// M200 and CatalogueTMC2 otherwise. No match sets an empty id.
        /// </summary>
        private void AccordionTarget(object sender, HelpSectionEventArgs e)
        {
            var accordionItem = sender as AccordionItem;
            if (accordionItem != null)
            {
                if (accordionItem.Name.Contains("ControllerM221"))
                {
                    e.SectionId = "CatalogueM221";
                }
                else if(accordionItem.Name.Contains("ControllerM200"))
                {
                    e.SectionId = "CatalogueM200";
                }
                else if (accordionItem.Name.Contains("ControllerM100"))
                {
                    e.SectionId = "CatalogueM100";
                }
                else if (accordionItem.Name.Contains("TM3A"))
                {
                    e.SectionId = "CatalogueTM3A";
                }
                else if (accordionItem.Name.Contains("TM3D")) 
                {
                    e.SectionId = "CatalogueTM3D";
                }
                else if (accordionItem.Name.Contains("TM2A")) 
                {
                    e.SectionId = "CatalogueTM2A";
                }
                else if (accordionItem.Name.Contains("TM2D")) 
                {
                    e.SectionId = "CatalogueTM2D";
                }
                else if (accordionItem.Name.Contains("TM3E")) 
                {
                    e.SectionId = "CatalogueTM3E";
                }
                else if (accordionItem.Name.Contains("TMC"))
                {
                    e.SectionId = accordionItem.Name.Contains("M200") ? "CatalogueTMCR2" : "CatalogueTMC2";
                }
                else
                {
                    e.SectionId = string.Empty;
                }
            }
        }

        /// <summary>
        /// Function blocks known to the factory first look for a public static constant on
        /// HelpSubscriptionHelper named LadderElement followed by the element type, for example
        /// LadderElementTimer for a Timer. GetRawConstantValue only works on constant fields, so
        /// that lookup needs the fields declared const. If the id is still empty, the switch below
        /// gives a fixed section per type, with LadderElement_FunctionBlock for every other type.
        /// </summary>
        private void LadderFunctionBlockTarget(object sender, HelpSectionEventArgs e)
        {
            var functionBlock = sender as CustomLadderFunctionBlock;
            if (functionBlock != null)
            {
                var ladderViewModel = functionBlock.DataContext as Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels.LadderFunctionBlockViewModel;
                if (ladderViewModel != null)
                {
                    // Check if function block is inside factory manager
                    if (Entities.PLCObjects.FunctionBlocks.FunctionBlockFactoryManager.Instance.IsFunctionBlock(ladderViewModel.Entity.ElementType))
                    {
                        string sType = string.Format(CultureInfo.InvariantCulture,
                                                     @"LadderElement{0}", ladderViewModel.Entity.ElementType);

                        var fieldInfo = typeof (HelpSubscriptionHelper).GetField(sType, BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);
                        if (fieldInfo != null)
                        {
                            e.SectionId = fieldInfo.GetRawConstantValue().ToString();
                        }
                    }

                    // Also reached for element types the factory does not know and when the
                    // reflected constant is an empty string.
                    if (string.IsNullOrEmpty(e.SectionId))
                    {
                        switch (ladderViewModel.Entity.ElementType)
                        {
                            case ProgramElementTypes.Counter:
                                e.SectionId = "LadderElement_Counter";
                                break;
                            case ProgramElementTypes.Register:
                                e.SectionId = "LadderElement_Register";
                                break;
                            case ProgramElementTypes.ShiftBitRegister:
                                e.SectionId = "LadderElement_ShiftBitRegister";
                                break;
                            case ProgramElementTypes.StepCounter:
                                e.SectionId = "LadderElement_StepCounter";
                                break;
                            case ProgramElementTypes.FastCounter:
                                e.SectionId = "LadderElement_FastCounter";
                                break;
                            case ProgramElementTypes.HighSpeedCounter:
                                e.SectionId = "LadderElement_HighSpeedCounter";
                                break;
                            case ProgramElementTypes.Drum:
                                e.SectionId = "LadderElement_Drum";
                                break;
                            case ProgramElementTypes.Pulse:
                                e.SectionId = "LadderElement_Pulse";
                                break;
                            case ProgramElementTypes.ModulationPulse:
                                e.SectionId = "LadderElement_ModulationPulse";
                                break;
                            case ProgramElementTypes.Message:
                                e.SectionId = "LadderElement_Message";
                                break;
                            case ProgramElementTypes.Timer:
                                e.SectionId = "LadderElement_Timer";
                                break;
                            case ProgramElementTypes.FrequencyGenerator:
                                e.SectionId = "LadderElement_FrequencyGenerator";
                                break;
                            default:
                                e.SectionId = "LadderElement_FunctionBlock";
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Coils, contacts and Grafcet steps each share one section across their variants; any
        /// other element type uses the generic contact-or-coil section.
        /// </summary>
        private void LadderContactOrCoilTarget(object sender, HelpSectionEventArgs e)
        {
            var contactOrCoilElement = sender as CustomLadderContactOrCoil;
            if (contactOrCoilElement != null)
            {
                var ladderViewModel = contactOrCoilElement.DataContext as Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels.LadderElementViewModel;
                if(ladderViewModel != null)
                {
                    switch (ladderViewModel.ElementType)
                    {
                        case ProgramElementTypes.PosEdgeCoil:
                        case ProgramElementTypes.NegEdgeCoil:
                        case ProgramElementTypes.EnabledCoil:
                        case ProgramElementTypes.DisabledCoil:
                            e.SectionId = "LadderButton_Coil";
                            break;
                        case ProgramElementTypes.NormallyClosedContact:
                        case ProgramElementTypes.NormallyOpenedContact:
                        case ProgramElementTypes.RisingEdgeContact:
                        case ProgramElementTypes.FallingEdgeContact:
                            e.SectionId = "LadderButton_Contact";
                            break;
                        case ProgramElementTypes.ParentGrafcetStep:
                        case ProgramElementTypes.GrafcetStep:
                            e.SectionId = "LadderButton_GrafcetStep";
                            break;
                        default:
                            e.SectionId = "LadderElement_ContactOrCoil";
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Registered for Border and Canvas while a print preview is built, so help on report
        /// elements is resolved by the report preview presenter.
        /// </summary>
        private void ControlTarget(object sender, HelpSectionEventArgs e)
        {
            var control = sender as FrameworkElement;
            if (control != null)
            {
                e.SectionId = ReportPreviewPresenter.GetSectionId(control);
            }
        }

        /// <summary>
        /// Maps a hardware tree node to a help section. Device nodes use the device reference,
        /// channel and port nodes prefer the section of the TM2 or TM3 extension or the cartridge
        /// they sit under, and fixed names cover the rest; unknown types give an empty id.
        /// </summary>
        private string GetHelpSectionForHardwareTree(HardwareTreeItemViewModel hardwareTreeItemViewModel)
        {
            switch (hardwareTreeItemViewModel.Type)
            {
                case ModuleHardwareTreeItemType.Cpu:
                {
                    // We need to relaunch the creation of the right HelpSection (cpu type can be changed)
                    return _mainPresenter.CurrentProject.HardwareConfiguration.Plc.Cpu.Reference;
                }

                case ModuleHardwareTreeItemType.Extension:
                {
                    // Find the extension in extensions
                    foreach (DeviceObject deviceObject in _mainPresenter.CurrentProject.HardwareConfiguration.Plc.Extensions)
                    {
                        // The extension with the tree item's reference. With no match, the generic
                        // "Hardware" section is used.
                        if (hardwareTreeItemViewModel.HardwareDeviceViewModel.DeviceObject.Reference == deviceObject.Reference)
                        {
                            return deviceObject.Reference;
                        }
                    }
                    return "Hardware";
                }

                // Any other parent type, an extension that is neither TM2 nor TM3, or no parent at
                // all falls back to HardwareAnalogOutput.
                case ModuleHardwareTreeItemType.AnalogOutputChannel:
                {
                    // Use the TM reference if it's a TM
                    if (hardwareTreeItemViewModel.Parent != null)
                    {
                        if (hardwareTreeItemViewModel.Parent.Type == ModuleHardwareTreeItemType.Extension)
                        {
                            var device = _catalogueService.GetCatalogueItem(hardwareTreeItemViewModel.Parent.HardwareDeviceViewModel.DeviceObject.Reference);
                            if (CatalogHelper.IsTM2(device) || CatalogHelper.IsTM3(device))
                            {
                                return HelpSubscriptionHelper.GetTmHelpSection(hardwareTreeItemViewModel.Parent.HardwareDeviceViewModel.DeviceObject.Reference);
                            }
                        }
                        // Use the cartridge code if it's a cartridge
                        else if (hardwareTreeItemViewModel.Parent.Type == ModuleHardwareTreeItemType.Cartridge || hardwareTreeItemViewModel.Parent.Type == ModuleHardwareTreeItemType.ClipCartridgeItem)
                        {
                            return HelpSubscriptionHelper.GetCartridgeSection(hardwareTreeItemViewModel.Parent.HardwareDeviceViewModel.DeviceObject.Reference);
                        }
                    }
                    return "HardwareAnalogOutput";
                }

                // Analog inputs, fast inputs and pulse inputs share one rule: only a TM2 or TM3
                // parent extension changes the section; cartridges are not checked for these
                // types.
                case ModuleHardwareTreeItemType.AnalogInputChannel:
                case ModuleHardwareTreeItemType.HssInput:
                case ModuleHardwareTreeItemType.PulseIn:
                {
                    // Use the TM reference if it's a TM
                    if (hardwareTreeItemViewModel.Parent != null)
                    {
                        if (hardwareTreeItemViewModel.Parent.Type == ModuleHardwareTreeItemType.Extension)
                        {
                            var device = _catalogueService.GetCatalogueItem(hardwareTreeItemViewModel.Parent.HardwareDeviceViewModel.DeviceObject.Reference);
                            if (CatalogHelper.IsTM2(device) || CatalogHelper.IsTM3(device))
                            {
                                return HelpSubscriptionHelper.GetTmHelpSection(hardwareTreeItemViewModel.Parent.HardwareDeviceViewModel.DeviceObject.Reference);
                            }
                        }
                    }
                    return "HardwareAnalogInput";
                }
                // Discrete channels of an extension get a generation-specific section: TM2 is
                // tested before TM3, and any other extension or parent gives
                // HardwareDiscretInputs.
                case ModuleHardwareTreeItemType.DiscreteInputChannel:
                {
                    // Use the TM reference if it's a TM
                    if (hardwareTreeItemViewModel.Parent != null)
                    {
                        if (hardwareTreeItemViewModel.Parent.Type == ModuleHardwareTreeItemType.Extension)
                        {
                            var extensionDevice = _catalogueService.GetCatalogueItem(hardwareTreeItemViewModel.Parent.HardwareDeviceViewModel.DeviceObject.Reference);
                            if(CatalogHelper.IsTM2(extensionDevice))
                            {
                                return "HardwareTm2DiscretInputsSection";
                            }
                            if (CatalogHelper.IsTM3(extensionDevice))
                            {
                                return "HardwareTm3DiscretInputsSection";
                            }
                        }
                    }
                    return "HardwareDiscretInputs";
                }
                // Same rule as discrete inputs, with the output section names.
                case ModuleHardwareTreeItemType.DiscreteOutputChannel:
                {
                    // Use the TM reference if it's a TM
                    if (hardwareTreeItemViewModel.Parent != null)
                    {
                        if (hardwareTreeItemViewModel.Parent.Type == ModuleHardwareTreeItemType.Extension)
                        {
                            var extensionDevice = _catalogueService.GetCatalogueItem(hardwareTreeItemViewModel.Parent.HardwareDeviceViewModel.DeviceObject.Reference);
                            if(CatalogHelper.IsTM2(extensionDevice))
                            {
                                return "HardwareTm2DiscretOutputsSection";
                            }
                            if (CatalogHelper.IsTM3(extensionDevice))
                            {
                                return "HardwareTm3DiscretOutputsSection";
                            }
                        }
                    }
                    return "HardwareDiscretOutputs";
                }
                case ModuleHardwareTreeItemType.Ethernet:
                {
                    return "Ethernet";
                }
                case ModuleHardwareTreeItemType.EthernetIp:
                {
                    return "EthernetIp";
                }
                case ModuleHardwareTreeItemType.HighSpeedCounter:
                {
                    return "HardwareHighSeedCounterSection";
                }
                case ModuleHardwareTreeItemType.AnalogInputValues:
                case ModuleHardwareTreeItemType.AnalogOutputValues:
                case ModuleHardwareTreeItemType.CartridgeHeader:
                {
                    return "ConsumptionInfos";
                }
                case ModuleHardwareTreeItemType.PulseOut:
                {
                    return "HardwarePulseTrainOutputSection";
                }
                // A serial line looks two levels up: when its grandparent is a cartridge or clip
                // cartridge, that cartridge's section is used, otherwise Modbus.
                case ModuleHardwareTreeItemType.SerialLine:
                {
                    // Check if it's a cartridge
                    if (hardwareTreeItemViewModel.Parent != null && hardwareTreeItemViewModel.Parent.Parent != null)
                    {
                        if (hardwareTreeItemViewModel.Parent.Parent.Type == ModuleHardwareTreeItemType.Cartridge || hardwareTreeItemViewModel.Parent.Parent.Type == ModuleHardwareTreeItemType.ClipCartridgeItem)
                        {
                            return HelpSubscriptionHelper.GetCartridgeSection(hardwareTreeItemViewModel.Parent.Parent.HardwareDeviceViewModel.DeviceObject.Reference);
                        }
                    }
                    return "Modbus";
                }

                case ModuleHardwareTreeItemType.SerialPort:
                {
                    // Use the cartridge code if it's a cartridge
                    if (hardwareTreeItemViewModel.Parent != null)
                    {
                        if (hardwareTreeItemViewModel.Parent.Type == ModuleHardwareTreeItemType.Cartridge || hardwareTreeItemViewModel.Parent.Type == ModuleHardwareTreeItemType.ClipCartridgeItem)
                        {
                            return HelpSubscriptionHelper.GetCartridgeSection(hardwareTreeItemViewModel.Parent.HardwareDeviceViewModel.DeviceObject.Reference);
                        }
                    }
                    return "SerialLine";
                }

                case ModuleHardwareTreeItemType.Tm3Bus:
                case ModuleHardwareTreeItemType.Tm3BusSeparator:
                {
                    return "TM3BCSection";
                }
                // Devices on a serial line and their sub-children all share the SerialLine
                // section.
                case ModuleHardwareTreeItemType.Device:
                case ModuleHardwareTreeItemType.DeviceSubChild:
                case ModuleHardwareTreeItemType.VisualizationDeviceSubChild:
                {
                    return "SerialLine";
                }

                case ModuleHardwareTreeItemType.IoScannerRoot:
                case ModuleHardwareTreeItemType.IoScannerChild:
                case ModuleHardwareTreeItemType.SeparatorIoScanner:
                {
                    return "IoScannerSection";
                }
                // A cartridge node uses its own device reference as the section.
                case ModuleHardwareTreeItemType.Cartridge:
                case ModuleHardwareTreeItemType.ClipCartridgeItem:
                {
                    return hardwareTreeItemViewModel.HardwareDeviceViewModel.DeviceObject.Reference;
                }
                // A visualization device has a section only when it sits under a cartridge;
                // otherwise the id is empty.
                case ModuleHardwareTreeItemType.VisualizationDevice:
                {
                    // Use the cartridge code if it's a cartridge
                    if (hardwareTreeItemViewModel.Parent != null)
                    {
                        if (hardwareTreeItemViewModel.Parent.Type == ModuleHardwareTreeItemType.Cartridge || hardwareTreeItemViewModel.Parent.Type == ModuleHardwareTreeItemType.ClipCartridgeItem)
                        {
                            return HelpSubscriptionHelper.GetCartridgeSection(hardwareTreeItemViewModel.Parent.HardwareDeviceViewModel.DeviceObject.Reference);
                        }
                    }
                    return string.Empty;
                }
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Maps the five task ids to their help sections; any other id yields an empty string.
        /// </summary>
        private string GetHelpSectionForApplicationTab(TaskViewModel taskViewModel)
        {
            switch (taskViewModel.Id)
            {
                case PropertiesTaskId:
                    return "Properties";
                case HardwareTaskId:
                    return "Hardware";
                case ProgramTaskId:
                    return "Program";
                case CommissiningTask:
                    return "Commissioning";
                case DisplayTaskId:
                    return "Display";
                default:
                    return string.Empty;
            }
        }

        #endregion

        /// <summary>
        /// Restores the saved layout of each task's views from the repository. Entries whose task
        /// id no longer exists are skipped, and a null dictionary restores nothing. A view saved as
        /// Restoring comes back as Hidden, while position and size are restored as saved.
        /// </summary>
        private void LoadViewLayout()
        {
            if (_repository.ContainsKey(ViewLayoutFileName))
            {
                var layouts = _repository.Retrieve<IDictionary<string, ViewLayout>>(ViewLayoutFileName);
                if (layouts != null)
                {
                    foreach (var keyValue in layouts)
                    {
                        var taskId = keyValue.Key;
                        var viewLayout = keyValue.Value;
                        var userTask = _userTaskManager.GetTask(taskId);
                        if (userTask != null)
                        {
                            foreach (var view in userTask.AvailableViews)
                            {
                                var itemState = viewLayout.GetState(view);

                                // Restore only wrapper state visible in the previous session
                                if (itemState == ItemState.Restoring)
                                {
                                    itemState = ItemState.Hidden;
                                }

                                userTask.Layout.SetState(view, itemState);
                                userTask.Layout.SetPosition(view, viewLayout.GetPosition(view));
                                userTask.Layout.SetSize(view, viewLayout.GetSize(view));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method is invoked when the <see cref="RoutedEvent"/> SelectedTaskChanged is raised inside the ApplicationTabControl.
        /// </summary>
        /// <param name="sender">.</param>
        /// <param name="routedEventArgs">.</param>
        private void OnSelectedTaskChanged(object sender, RoutedEventArgs routedEventArgs)
        {
            // Undo history is cleared on every tab change, so undo and redo never reach edits made
            // in another tab.
            ServiceLocator.Current.GetInstance<IUndoManager>().ClearStack();
        }

        /// <summary>
        /// Display the progress status of the application when the flag osHasProgressStatus becomes true.
        /// it will erase if the variable does not erase.
        /// </summary>
        /// <param name="sender">instance of the class of the notification that has changed</param>
        /// <param name="e">information about the change.</param>
        private void ApplicationContextOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // OperationInProgress is copied directly, while the taskbar progress state and value
            // are marshalled to the main thread. ProgressValue is a percentage and the taskbar
            // expects a fraction: 45 becomes 0.45.
            var applicationContext = sender as IApplicationContext;
            if (applicationContext != null)
            {
                if (e.PropertyName == @"OperationInProgress")
                {
                    OperationInProgress = applicationContext.OperationInProgress;
                }

                if (e.PropertyName == @"HasProgressStatus")
                {
                    Business.Helpers.AsyncHelper.ExecuteActionInMainThread(() => { TaskbarItemInfo.ProgressState = applicationContext.HasProgressStatus ? TaskbarItemProgressState.Normal : TaskbarItemProgressState.None; });
                }

                if (e.PropertyName == @"ProgressValue")
                {
                    Business.Helpers.AsyncHelper.ExecuteActionInMainThread(() => { TaskbarItemInfo.ProgressValue = applicationContext.ProgressValue / 100.00; });
                }
            }
        }

        /// <summary>
        /// Call the good method when switch between tabs
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event argument</param>
        private void OnTaskSelectorSelectedTaskChanging(object sender, TaskChangingCancellableRoutedEventArgs e)
        {
            // In case of window popup opened
            if (Application.Current.MainWindow != null && Application.Current.MainWindow.OwnedWindows.Count > 0)
            {
                // Each owned popup is closed before switching. The Closed handler runs only if the
                // popup really closed, so a popup that refuses to close leaves isCanceled true and
                // the tab change is cancelled. Owned windows of other types are left open.
                foreach (Window window in Application.Current.MainWindow.OwnedWindows)
                {
                    if (window is PopupWindows)
                    {
                        var isCanceled = true;

                        // First, try to close all popups opened
                        window.Closed += (o, args) =>
                            {
                                isCanceled = false;
                            };
                        window.Close();

                        // Cancel if one popup has not been closed
                        if (isCanceled)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                    
                }
            }

            // Deselect Selected item inside the tree and save the application (when user click on a Tab)
            foreach (var view in e.OldSelectedTask.Task.AvailableViews)
            {
                // Each view of the old task gets a chance to apply or drop pending edits before
                // its presenter is deactivated and unsubscribed. A step that cancels returns
                // before the later views and before the new tab is touched.
                var view1 = view.Module as ModuleProgramWorkspaceView;
                var view2 = view.Module as ModuleEditorView;
                var view3 = view.Module as ModulePropertiesView;
                var view4 = view.Module as ModuleProgramDataTreeView;

                if (view1 != null)
                {
                    // With a synchronised connection, pending online ladder changes must be
                    // resolved first: if they can be sent and the user confirms, they are sent;
                    // otherwise the user is asked to drop them; refusing both cancels the tab
                    // change. The project's online change flag is cleared before the chosen action
                    // runs.
                    if (_mainPresenter.ApplicationContext.ConnectedAndSync)
                    {
                        var ladderController = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>().GetSelectedRungController();
                        var undoOnlineChanges = false;
                        var sendOnlineChanges = false;
                        if (_mainPresenter.ConnectionPresenterAccess.UndoLadderChangesCanExecute(ladderController))
                        {
                            if (_mainPresenter.ConnectionPresenterAccess.SendLadderChangesCanExecute(ladderController) && ladderController.AttachedView.ConfirmSendOnlineChanges())
                            {
                                sendOnlineChanges = true;
                            }
                            else if (ladderController.AttachedView.ConfirmLostChanges(false))
                            {
                                undoOnlineChanges = true;
                            }
                            else
                            {
                                e.Cancel = true;
                                return;
                            }
                        }

                        _mainPresenter.CurrentProject.HasOnlineChange = false;
                        if (sendOnlineChanges)
                        {
                            _mainPresenter.ConnectionPresenterAccess.SendLadderChangesExecute(ladderController);
                        }
                        else if (undoOnlineChanges)
                        {
                            _mainPresenter.ConnectionPresenterAccess.UndoLadderChangesExecute(ladderController);
                        }
                    }

                    // Mapping changes are asked for only after the online changes are settled;
                    // then the presenter is deactivated.
                    view1.AskApplyMappingChanges();

                    view1.Presenter.IsActive = false;
                    // This unsubscribe pairs with the subscription made when a program tab is
                    // entered, so the handler is attached once per visit.
                    view1.Presenter.PropertyChanged -= PresenterOnPropertyChanged;
                }
                else if (view2 != null)
                {
                    // A drag in progress in the editor is ended before leaving, so it does not
                    // carry over into another tab.
                    DragAndDropIconManager.Instance.StopDrag();
                    view2.AskApplyMappingChanges();
                }
                else if (view3 != null)
                {
                    view3.AskApplyChanges();
                }
                else if (view4 != null)
                {
                    view4.Presenter.TextBoxEditionChanging -= OnTextBoxEditionChanging;
                    view4.Presenter.IsActive = false;
                }
            }

            // Apply all in the new tab when you arrive on it
            foreach (var view in e.NewSelectedTask.Task.AvailableViews)
            {
                // Watch list monitoring switches to the entered tab; the program tab also passes
                // whether the connection is synchronised. Program workspace and program tree
                // presenters are reactivated and subscribed again.
                var programView = view.Module as ModuleProgramWorkspaceView;
                var commissioningView = view.Module as ModuleCommissioningView;
                var editorView = view.Module as ModuleEditorView;
                var propertiesView = view.Module as ModulePropertiesView;
                var displayView = view.Module as ModuleDisplay;
                var treeView = view.Module as ModuleProgramDataTreeView;

                if (programView != null)
                {
                    WatchListHelper.Instance.MonitorTab(ApplicationTab.Program, programView.Presenter.ApplicationContext.ConnectedAndSync);

                    // Reactivate presenter
                    programView.Presenter.IsActive = true;
                    programView.Presenter.UpdateViewModelAccordingToSelectedType();

                    programView.Presenter.PropertyChanged += PresenterOnPropertyChanged;
                }
                else if (commissioningView != null)
                {
                    WatchListHelper.Instance.MonitorTab(ApplicationTab.Commissioning);
                }
                else if (editorView != null)
                {
                    WatchListHelper.Instance.MonitorTab(ApplicationTab.Hardware);
                }
                else if (propertiesView != null)
                {
                    WatchListHelper.Instance.MonitorTab(ApplicationTab.Properties);
                }
                else if (displayView != null)
                {
                    WatchListHelper.Instance.MonitorTab(ApplicationTab.Display);
                }
                else if (treeView != null)
                {
                    treeView.Presenter.TextBoxEditionChanging += OnTextBoxEditionChanging;
                    treeView.Presenter.IsActive = true;
                }
            }

            // CurrentTabItem changes only after every view accepted the switch; cancelled switches
            // return earlier and keep the old id.
            _mainPresenter.CurrentTabItem = e.NewSelectedTask.Id;

        }

        /// <summary>
        /// When the program presenter's Dirty flag changes, undo and redo availability is
        /// recomputed from whether all pending changes can be cancelled.
        /// </summary>
        private void PresenterOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var presenter = sender as ProgramWorkspacePresenter;
            if (presenter != null && e.PropertyName.Equals(@"Dirty"))
            {
                _mainPresenter.ManagingUndoRedoDirtyConfiguration(presenter.CancelAllCommandCanExecute());
            }
        }

        /// <summary>
        /// Passes the suspend reason and edition mode of a text box to the presenter's undo and
        /// redo management; nothing happens while there is no presenter.
        /// </summary>
        private void OnTextBoxEditionChanging(object sender, TextBoxEditionModeEventArgs e)
        {
            if (_mainPresenter != null)
            {
                _mainPresenter.ManagingUndoRedoTextBox(e.SuspendReason, e.EditionMode);
            }
        }

        /// <summary>
        /// Contact link of the language that matches the name of the application culture.
        /// </summary>
        public string ContactLink
        {
            get
            {
                var cultureInfo = SoMachineBasicContext.Instance.ApplicationContext.ApplicationCulture;
                var language = LanguageHelper.GetLanguage(cultureInfo.Name);

                return language.Contact;
            }
        }

        /// <summary>
        /// Filter order: all supported types first, then project, example and the three legacy
        /// formats, each written as description|pattern. Returns the chosen path, or null when the
        /// dialog is cancelled; focus comes back to the main window in both cases.
        /// </summary>
        public string GetOpenProjectFileFullName()
        {
            var openFileDialog = new OpenFileDialog
            {
                CheckFileExists = true,
                CheckPathExists = true,
                Multiselect = false,
                Filter = CommonResources.LocalizationResources.AllTypes + FileTypeSeparator + "*.smbp;*.smbe;*.twd;*.xpr;*.xar" +
                         FileTypeSeparator + CommonResources.LocalizationResources.FilterProject + FileTypeSeparator + "*.smbp" +
                         FileTypeSeparator + CommonResources.LocalizationResources.FilterSampleProject + FileTypeSeparator + "*.smbe" +
                         FileTypeSeparator + CommonResources.LocalizationResources.TwidoFilterOldProject + FileTypeSeparator + "*.xpr" +
                         FileTypeSeparator + CommonResources.LocalizationResources.TwidoXarFilterOldProject + FileTypeSeparator + "*.xar" +
                         FileTypeSeparator + CommonResources.LocalizationResources.TwidoSoftFilterOldProject + FileTypeSeparator + "*.twd"
            };

            var result = openFileDialog.ShowDialog();
            Focus();

            return result != null && result.Value
                       ? openFileDialog.FileName
                       : null;
        }

        /// <summary>
        /// Asks for a file name to save under, starting from the current project name. Extension is
        /// a filter tail such as |*.smbp, so Substring(2) gives .smbp, which is appended unless the
        /// chosen name already ends with it, ignoring case: Pump becomes Pump.smbp, PUMP.SMBP
        /// stays. Choosing an existing .smbe example file shows a warning and returns null;
        /// cancelling also returns null.
        /// </summary>
        private string GetNewFullName(string filter, string extension, string initialDirectory = null)
        {
            var fileDialog = new SaveFileDialog
            {
                CheckFileExists = false,
                CheckPathExists = true,
                FileName = _mainPresenter.CurrentProject.Name,
                Filter = filter + extension
            };

            if (!string.IsNullOrEmpty(initialDirectory))
            {
                fileDialog.InitialDirectory = initialDirectory;
            }

            var result = fileDialog.ShowDialog();
            Focus();

            if (result != null && result.Value && !string.IsNullOrEmpty(fileDialog.FileName))
            {
                var file = new FileInfo(fileDialog.FileName);

                if (file.Directory != null)
                {
                    // Folder of saving file
                    var directory = file.Directory;
                    if (directory != null)
                    {
                        var files = directory.GetFiles();
                        // The check compares the full names of files already in the folder, so it
                        // only matches an existing .smbe file at exactly the chosen path.
                        if (files.Any(file1 => file1.Extension.ToLower() == ".smbe" && file1.FullName == fileDialog.FileName))
                        {
                            Display(CommonResources.LocalizationResources.dlgCanNotOverwriteAnExampleProject, Business.Resources.LocalizationResources.Error, InformationLevel.Warning);
                            return null;
                        }
                    }

                    // Enter fileName without extension
                    var baseFileName = extension.Substring(2);
                    if (fileDialog.FileName.EndsWith(baseFileName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return fileDialog.FileName;
                    }

                    return fileDialog.FileName + baseFileName;
                }
            }

            return null;
        }

        public string GetNewProjectFullName()
        {
            return GetNewFullName(CommonResources.LocalizationResources.FilterProject, @"|*.smbp");
        }

        public string GetNewExampleFullName()
        {
            // Example projects are saved with the example filter, starting in the user's templates
            // folder.
            return GetNewFullName(CommonResources.LocalizationResources.FilterSampleProject, @"|*.smbe", ApplicationPathHelper.GetUserTemplatesPath());
        }

        /// <summary>
        /// Builds the default name from a fixed prefix and the project name with .smbp and then
        /// every remaining dot removed: Pump.v2.smbp becomes Pumpv2. A null or empty name leaves
        /// only the prefix. Returns null when the dialog is cancelled.
        /// </summary>
        public string GetSoCloudFileFullName()
        {
            string exampleName = _mainPresenter.CurrentProject.Name;
            if (string.IsNullOrEmpty(exampleName))
            {
                exampleName = "";
            }
            else
            {
                exampleName = exampleName.Replace(@".smbp", "").Replace(@".", "");
            }

            var fileDialog = new SaveFileDialog
                             {
                                 CheckFileExists = false,
                                 CheckPathExists = true,
                                 FileName = "SoCloudBinary_" + exampleName
                             };
            var result = fileDialog.ShowDialog();
            Focus();
            if (result != null && result.Value && !string.IsNullOrEmpty(fileDialog.FileName))
            {
                var file = new FileInfo(fileDialog.FileName);

                if (file.Directory != null)
                {
                    return fileDialog.FileName;
                }
            }

            return null;
        }

        /// <summary>
        /// Logs the launcher id when the application was started by the external launcher, then
        /// shuts down the application.
        /// </summary>
        public void ExitApplication(bool closeByExternalApplication = false)
        {
            if (GlobalSettings.SoMachineOneLauncherId != Guid.Empty)
            {
                _logger.LogInfo("Close application launched by {0}", GlobalSettings.SoMachineOneLauncherId);
            }
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Focus is returned to the main window once the message box has been shown.
        /// </summary>
        public void Display(string message, string title, InformationLevel level)
        {
            DialogBoxHelper.Display(message, title, level);
            Focus();
        }

        /// <summary>
        /// Uses this window as owner of the question dialog and returns the chosen response.
        /// </summary>
        public JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification.QuestionResponses Ask(string message, string title, JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification.InformationLevel level, JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification.QuestionResponses possibleResponses)
        {
            return JaldeMex.Automation.SoMachineBasic.Common.CommonControls.DialogBoxHelper.Ask(message, title, possibleResponses, this);
        }

        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            ReportMessageHelper.ShowReportMessages(messages, Application.Current.MainWindow, reportName, allowSave);
        }

        public string GetCurrentUserTask()
        {
            return taskSelector.TaskSelected.Id;
        }

        /// <summary>
        /// Enables or disables the hardware and program tabs, and the display tab too, which is
        /// also hidden when isXintuCpu is true. When the tabs are disabled, the selection moves to
        /// the properties tab; SetUserTask returns false there if that tab is unavailable.
        /// </summary>
        public void UpdateTaskSelectorItem(bool areItemsShowed, bool isXintuCpu)
        {
            var taskSelectorTaskItems = TreeHelper.FindVisualChildren<TabItem>(taskSelector);
            foreach (var taskSelectorTaskItem in taskSelectorTaskItems)
            {
                var taskViewModel = taskSelectorTaskItem.DataContext as TaskViewModel;

                if (taskViewModel != null)
                {
                    switch (taskViewModel.Id)
                    {
                        // Disable or enable item in the TaskSelector
                        case HardwareTaskId:
                        case ProgramTaskId:
                            taskSelectorTaskItem.IsEnabled = areItemsShowed;
                            break;
                        case DisplayTaskId:
                            taskSelectorTaskItem.Visibility = !isXintuCpu ? Visibility.Visible : Visibility.Collapsed;
                            taskSelectorTaskItem.IsEnabled = areItemsShowed;
                            break;
                    }
                }
            }

            // Change the current TaskSelector if apply and reset on global property tab at boot
            if (!areItemsShowed)
            {
                SetUserTask(PropertiesTaskId);
            }
        }

        /// <summary>
        /// A tab counts as available only when its TaskViewModel has this id, the tab already
        /// contains a grid, it is enabled and the view model reports it as displayed. Tabs not yet
        /// in the visual tree are not found, which also gives false.
        /// </summary>
        private bool IsTaskAvailable(string itemId)
        {
            var taskSelectorTaskItems = TreeHelper.FindVisualChildren<TabItem>(taskSelector);
            foreach (var item in taskSelectorTaskItems)
            {
                var taskViewModel = item.DataContext as TaskViewModel;

                if (taskViewModel != null)
                {
                    var grid = TreeHelper.FindVisualChild<Grid>(item);
                    if (grid != null && taskViewModel.Id == itemId)
                    {
                        return item.IsEnabled && taskViewModel.IsDisplayed;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Selects a task by id only when it exists and its tab is available; the return value
        /// tells whether the selection was made.
        /// </summary>
        public bool SetUserTask(string userTaskId)
        {
            if (!_userTaskManager.ContainsTask(userTaskId) || !IsTaskAvailable(userTaskId))
            {
                return false;
            }

            var userTask = _userTaskManager.GetTask(userTaskId);
            taskSelector.SelectTask(userTask);

            return true;
        }

        public bool NavigateToHardwareConfigurationTab()
        {
            return SetUserTask(HardwareTaskId);
        }

        /// <summary>
        /// Switches to the hardware tab (index 1) and, when its hardwareDataView and presenter
        /// exist, publishes an item change with type None and no device. The result only reflects
        /// the tab switch, so true comes back even when nothing was published.
        /// </summary>
        public bool NavigateToConfigErrorWindow()
        {
            if (!NavigateToHardwareConfigurationTab())
            {
                return false;
            }

            IUserView view = _userTaskManager.Tasks[1].AvailableViews.FirstOrDefault(v => (v.Id == "hardwareDataView"));
            if (view != null && view.Module != null)
            {
                ModuleHardwareTree moduleHardware = view.Module as ModuleHardwareTree;
                if (moduleHardware != null && moduleHardware.Presenter != null)
                {
                    PresenterHelper.Publish(
                        new CurrentConfigurationItemChangeEvent(),
                        new CurrentConfigurationItemChangeEventArgs
                        {
                            Type = ModuleHardwareTreeItemType.None,
                            Device = null
                        });
                }
            }

            return true;
        }

        /// <summary>
        /// Same as the error variant, but publishes the serial port item with port number 1.
        /// </summary>
        public bool NavigateToConfigSerialLineWindow()
        {
            if (!NavigateToHardwareConfigurationTab())
            {
                return false;
            }

            IUserView view = _userTaskManager.Tasks[1].AvailableViews.FirstOrDefault(v => (v.Id == "hardwareDataView"));
            if (view != null && view.Module != null)
            {
                ModuleHardwareTree moduleHardware = view.Module as ModuleHardwareTree;
                if (moduleHardware != null && moduleHardware.Presenter != null)
                {
                    // seriallineport1
                    PresenterHelper.Publish(
                        new CurrentConfigurationItemChangeEvent(),
                        new CurrentConfigurationItemChangeEventArgs
                        {
                            Type = ModuleHardwareTreeItemType.SerialPort,
                            Device = null,
                            SerialLinePortNumber = 1
                        });
                }
            }

            return true;
        }

        /// <summary>
        /// Same pattern, publishing the Ethernet item.
        /// </summary>
        public bool NavigateToEthernetConfigurationView()
        {
            if (!NavigateToHardwareConfigurationTab())
            {
                return false;
            }

            IUserView view = _userTaskManager.Tasks[1].AvailableViews.FirstOrDefault(v => (v.Id == "hardwareDataView"));
            if (view != null && view.Module != null)
            {
                ModuleHardwareTree moduleHardware = view.Module as ModuleHardwareTree;
                if (moduleHardware != null && moduleHardware.Presenter != null)
                {
                    PresenterHelper.Publish(
                        new CurrentConfigurationItemChangeEvent(),
                        new CurrentConfigurationItemChangeEventArgs
                        {
                            Type = ModuleHardwareTreeItemType.Ethernet,
                            Device = null
                        });
                }
            }

            return true;
        }

        public bool NavigateToSoftwareConfigrationTab()
        {
            return SetUserTask(ProgramTaskId);
        }

        public bool NavigateToGlobalPropertiesConfigurationTab()
        {
            return SetUserTask(PropertiesTaskId);
        }

        public bool NavigateToDisplayTab()
        {
            return SetUserTask(DisplayTaskId);
        }

        /// <summary>
        /// Opens the program tab (index 2), switches the program tree to its operation items and
        /// selects the report data item there.
        /// </summary>
        public bool NavigateToSoftwareErrorWindow()
        {
            if (!NavigateToSoftwareConfigrationTab())
            {
                return false;
            }

            IUserView view = _userTaskManager.Tasks[2].AvailableViews.FirstOrDefault(v => (v.Id == "treeProgramView"));
            if (view != null && view.Module != null)
            {
                ModuleProgramDataTreeView moduleProgramTree = view.Module as ModuleProgramDataTreeView;
                if (moduleProgramTree != null && moduleProgramTree.Presenter != null)
                {
                    moduleProgramTree.Presenter.TabItemType = TabItemTypeEnum.Operation;
                    moduleProgramTree.Presenter.SelectedToolboxItem = moduleProgramTree.Presenter.ToolboxItemsList
                                                                                       .FirstOrDefault(item =>
                                                                                                       item.Type == ProgramTreeItemType.ReportData);
                    moduleProgramTree.Presenter.SelectedToolboxItem.IsSelected = true;
                }
            }

            return true;
        }

        /// <summary>
        /// Opens the display tab (index 3) and publishes a page selection for the page error owner
        /// when the page list view has its presenter as DataContext.
        /// </summary>
        public bool NavigateToDisplayErrorWindow()
        {
            if (!NavigateToDisplayTab())
            {
                return false;
            }

            var displayTabView = _userTaskManager.Tasks[3].AvailableViews.FirstOrDefault(v => v.Id == "displayPageListView");
            if (displayTabView != null && displayTabView.Module != null)
            {
                var tree = displayTabView.Module as DisplayPageTreeView;
                if (tree != null)
                {
                    var presenter = tree.DataContext as DisplayPageListPresenter;
                    if (presenter != null)
                    {
                        SelectedPageChangeEventArgs eventArgs = new SelectedPageChangeEventArgs(ApplicationOwnerType.PageError);
                        PresenterHelper.Publish<SelectedPageChangeEvent, SelectedPageChangeEventArgs>(eventArgs);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Opens the program tab, switches the program tree to its management items and selects
        /// task settings.
        /// </summary>
        public bool NavigateToSoftwareManagementLevelWindow()
        {
            if (!NavigateToSoftwareConfigrationTab())
            {
                return false;
            }

            IUserView view = _userTaskManager.Tasks[2].AvailableViews.FirstOrDefault(v => (v.Id == "treeProgramView"));
            if (view != null && view.Module != null)
            {
                ModuleProgramDataTreeView moduleProgramTree = view.Module as ModuleProgramDataTreeView;
                if (moduleProgramTree != null && moduleProgramTree.Presenter != null)
                {
                    moduleProgramTree.Presenter.TabItemType = TabItemTypeEnum.Management;
                    moduleProgramTree.Presenter.SelectedApplicationItem = moduleProgramTree.Presenter.ApplicationItemsList
                                                                                           .FirstOrDefault(item =>
                                                                                                           item.Type == ProgramTreeItemType.TaskSettings);
                    moduleProgramTree.Presenter.SelectedApplicationItem.IsSelected = true;
                }
            }

            return true;
        }

        public bool NavigateToCommissioningWindow()
        {
            return SetUserTask(CommissiningTask);
        }

        /// <summary>
        /// Opens commissioning (index 4) and selects the Connect child under the tree's root item;
        /// without a root item nothing is selected.
        /// </summary>
        public bool NavigateToConnectionView()
        {
            if (!NavigateToCommissioningWindow())
            {
                return false;
            }

            IUserView view = _userTaskManager.Tasks[4].AvailableViews.FirstOrDefault(v => (v.Id == "commissioningTreeView"));
            if (view != null && view.Module != null)
            {
                ModuleCommissioningTreeView moduleCommissioningTree = view.Module as ModuleCommissioningTreeView;
                if (moduleCommissioningTree != null && moduleCommissioningTree.Presenter != null)
                {
                    CommissioningTreeItemViewModel rootItem = moduleCommissioningTree.Presenter.ItemsList.FirstOrDefault(i => i.Type == CommissioningTreeItemType.Root);
                    if (rootItem != null)
                    {
                        moduleCommissioningTree.Presenter.SelectedItem = rootItem.Children.FirstOrDefault(child => child.Type == CommissioningTreeItemType.Connect);
                        moduleCommissioningTree.Presenter.SelectedItem.IsSelected = true;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Opens the program tab and publishes a workspace view change to the cross reference view.
        /// </summary>
        public bool NavigateToSearchWindow()
        {
            if (!NavigateToSoftwareConfigrationTab())
            {
                return false;
            }

            IUserView view = _userTaskManager.Tasks[2].AvailableViews.FirstOrDefault(v => (v.Id == "treeProgramView"));
            if (view != null && view.Module != null)
            {
                ModuleProgramDataTreeView moduleProgramTree = view.Module as ModuleProgramDataTreeView;
                if (moduleProgramTree != null && moduleProgramTree.Presenter != null)
                {
                    ProgramTreeSelectionChangeEventArgs eventArgs = new ProgramTreeSelectionChangeEventArgs() { ProgramTreeItemType = ProgramTreeItemType.CrossRef };
                    PresenterHelper.Publish<ProgramWorkspaceViewChangedEvent, ProgramTreeSelectionChangeEventArgs>(eventArgs);
                }
            }

            return true;
        }

        /// <summary>
        /// Does not switch tabs: every program tree view in the program task whose DataContext is a
        /// ProgramTreePresenter opens the trace view. Always returns true.
        /// </summary>
        public bool NavigateToTraceView()
        {
            foreach (var view in _userTaskManager.Tasks[2].AvailableViews)
            {
                var moduleProgramTree = view.Module as ModuleProgramDataTreeView;
                if (moduleProgramTree != null)
                {
                    var presenter = moduleProgramTree.DataContext as ProgramTreePresenter;
                    if (presenter != null)
                    {
                        presenter.OpenTraceView();
                    }
                }
            }

            return true;
        }

        public bool NavigateToProjectProtectionView()
        {
            return NavigateToGlobalProperties(PropertiesTreeItemType.PropertyProjectProtectionSettings);
        }

        public bool NavigateToApplicationProtectionView()
        {
            return NavigateToGlobalProperties(PropertiesTreeItemType.PropertyApplicationProtection);
        }

        /// <summary>
        /// Opens the properties tab (index 0) and publishes a selection of the given properties
        /// tree item when that tree view and its presenter exist; false only when the tab cannot be
        /// selected.
        /// </summary>
        private bool NavigateToGlobalProperties(PropertiesTreeItemType type)
        {
            if (!NavigateToGlobalPropertiesConfigurationTab())
            {
                return false;
            }

            IUserView view = _userTaskManager.Tasks[0].AvailableViews.FirstOrDefault(v => (v.Id == "propertiesTreeView"));
            if (view != null && view.Module != null)
            {
                ModulePropertiesTreeView moduleProgramTree = view.Module as ModulePropertiesTreeView;
                if (moduleProgramTree != null && moduleProgramTree.Presenter != null)
                {
                    PropertiesTreeSelectionChangeEventArgs eventArgs = new PropertiesTreeSelectionChangeEventArgs() { PropertiesTreeItemType = type };
                    PresenterHelper.Publish<PropertiesTreeSelectionChangeEvent, PropertiesTreeSelectionChangeEventArgs>(eventArgs);
                }
            }

            return true;
        }

        /// <summary>
        /// Walks left from the selected task, skipping unavailable tabs, and stops at the first
        /// available one or at the start. Example with tabs properties, hardware, program, display:
        /// from display with program disabled, index 2 is skipped and hardware at index 1 is
        /// selected. If nothing to the left is available, the selection stays.
        /// </summary>
        public void NavigateToLeftTab(object obj)
        {
            var switched = false;
            var index = _userTaskManager.Tasks.IndexOf(taskSelector.TaskSelected) - 1;
            while (!switched)
            {
                if (index >= 0)
                {
                    if (IsTaskAvailable(_userTaskManager.Tasks[index].Id))
                    {
                        taskSelector.SelectTask(_userTaskManager.Tasks[index]);
                        _mainPresenter.CurrentTabItem = _userTaskManager.Tasks[index].Id;
                        switched = true;
                    }
                    else
                    {
                        index--;
                    }
                }
                else
                {
                    switched = true;
                }
            }
        }

        /// <summary>
        /// Mirror of NavigateToLeftTab towards the end of the list. If the selected task is not in
        /// the list, IndexOf gives -1 and the walk starts at index 0, so the first available tab is
        /// chosen.
        /// </summary>
        public void NavigateToRightTab(object obj)
        {
            var switched = false;
            var index = _userTaskManager.Tasks.IndexOf(taskSelector.TaskSelected) + 1;
            while (!switched)
            {
                if (index < _userTaskManager.Tasks.Count)
                {
                    if (IsTaskAvailable(_userTaskManager.Tasks[index].Id))
                    {
                        taskSelector.SelectTask(_userTaskManager.Tasks[index]);
                        _mainPresenter.CurrentTabItem = _userTaskManager.Tasks[index].Id;
                        switched = true;
                    }
                    else
                    {
                        index++;
                    }
                }
                else
                {
                    switched = true;
                }
            }
        }


        /// <summary>
        /// Shows the password prompt for the given type and returns its result, using the caller's
        /// verification function.
        /// </summary>
        public bool AskPassword(PasswordType type, Func<string, bool> verifyPassword)
        {
            return PasswordView.AskPassword(type, verifyPassword);
        }

        /// <summary>
        /// Ask to apply the modification in the current view to avoid lost of data
        /// </summary>
        public void AskApplyChangesInTheCurrentView()
        {
            // Only the first view of the selected task that is a program workspace, editor or
            // properties view is asked; the method returns right after it.
            foreach (var view in taskSelector.TaskSelected.AvailableViews)
            {
                var view1 = view.Module as ModuleProgramWorkspaceView;
                if (view1 != null)
                {
                    view1.AskApplyMappingChanges();
                    return;
                }

                var view2 = view.Module as ModuleEditorView;
                if (view2 != null)
                {
                    view2.AskApplyMappingChanges();
                    return;
                }

                var view3 = view.Module as ModulePropertiesView;
                if (view3 != null)
                {
                    view3.AskApplyChanges();
                    return;
                }
            }
        }

        /// <summary>
        /// Tell if the active view contains datas to be applies
        /// </summary>
        /// <returns>true if data need to be applied</returns>
        public bool CanApplyChangesInTheCurrentView()
        {
            // Returns true at the first view whose changes can be applied. A view whose changes
            // cannot be applied but can be cancelled has them cancelled on the spot, so calling
            // this check can discard pending edits.
            foreach (var view in taskSelector.TaskSelected.AvailableViews)
            {
                var view1 = view.Module as ModuleProgramWorkspaceView;
                if (view1 != null)
                {
                    if (view1.Presenter.ApplyAllCommand.CanExecute(null))
                    {
                        return true;
                    }
                    else if (view1.Presenter.CancelAllCommand.CanExecute(null))
                    {
                        view1.Presenter.CancelAllCommand.Execute(null);
                    }
                }

                var view2 = view.Module as ModuleEditorView;
                if (view2 != null)
                {
                    if (view2.IsConfigurationApplyable())
                    {
                        return true;
                    }
                    else if (view2.IsConfigurationCancelable())
                    {
                        view2.CancelChanges();
                    }
                }

                var view3 = view.Module as ModulePropertiesView;
                if (view3 != null)
                {
                    if (view3.Presenter.ApplyCommand.CanExecute(null))
                    {
                        return true;
                    }
                    else if (view3.Presenter.CancelCommand.CanExecute(null))
                    {
                        view3.Presenter.CancelCommand.Execute(null);
                    }
                }
            }

            return false;
        }

        public void OnProjectExporting()
        {
            // In case of modification we need to apply the changes
            if (CanApplyChangesInTheCurrentView())
            {
                AskApplyChangesInTheCurrentView();
            }

            // After any apply, every program workspace view of the current tab is told that an
            // export is starting.
            foreach (var view in taskSelector.TaskSelected.AvailableViews)
            {
                var view1 = view.Module as ModuleProgramWorkspaceView;
                if (view1 != null && view1.Presenter != null)
                {
                    view1.Presenter.OnProjectExporting();
                }
            }
        }

        /// <summary>
        /// Shows the macro conversion question with one row per detected type and returns the types
        /// the user keeps. The serial line and Tx1 boxes start checked; the CANopen row is bold
        /// with a disabled, unchecked box and never adds a flag. Example: detected TypeRs and
        /// CANopen with the serial box left checked returns TypeRs only. The boxes are read once
        /// Display returns.
        /// </summary>
        public MacroConversionFlag AskMacroTypesAllowedToBeConverted(MacroConversionFlag detectedTypes)
        {
            // Each flag is tested with its own mask, so several macro types can be detected in one
            // call.
            bool conversionTypeRsDetected = ((detectedTypes & MacroConversionFlag.TypeRs) == MacroConversionFlag.TypeRs);
            bool conversionTypeTx1Detected = ((detectedTypes & MacroConversionFlag.TypeTx1) == MacroConversionFlag.TypeTx1);
            bool conversionCanopenDetected = ((detectedTypes & MacroConversionFlag.CANopen) == MacroConversionFlag.CANopen);

            MacroConversionFlag converForcedTypes = MacroConversionFlag.None;

            // DisplayInfo
            StackPanel contentpanel = new StackPanel()
                             {
                                 Orientation = Orientation.Vertical,
                                 Margin = new Thickness(0, 10, 0, 10)
                             };

            // Serial line (COM/COM)
            Grid rsComGrid = new Grid()
                             {
                                 Margin = new Thickness(0, 5, 0, 5),
                                 ColumnDefinitions =
                                     {
                                         new ColumnDefinition() { Width = GridLength.Auto },
                                         new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) }
                                     },
                                 RowDefinitions =
                                     {
                                         new RowDefinition() { Height = GridLength.Auto },
                                         new RowDefinition() { Height = GridLength.Auto }
                                     }
                             };
            CheckBox cbRsCom = new CheckBox { IsChecked = true, Height = 20, VerticalAlignment = VerticalAlignment.Top };
            TextBlock tb1 = new TextBlock() { TextWrapping = TextWrapping.Wrap, Text = CommonResources.LocalizationResources.MacroComCheckboxMessage, VerticalAlignment = VerticalAlignment.Center };
            rsComGrid.Children.Add(cbRsCom);
            rsComGrid.Children.Add(tb1);
            Grid.SetRow(cbRsCom, 0);
            Grid.SetColumn(cbRsCom, 0);
            Grid.SetRow(tb1, 0);
            Grid.SetColumn(tb1, 1);

            // Serial line Tx
            Grid rxGrid = new Grid()
                          {
                              Margin = new Thickness(0, 5, 0, 5),
                              ColumnDefinitions =
                                  {
                                      new ColumnDefinition() { Width = GridLength.Auto },
                                      new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) }
                                  },
                              RowDefinitions =
                                  {
                                      new RowDefinition() { Height = GridLength.Auto },
                                      new RowDefinition() { Height = GridLength.Auto }
                                  }
                          };
            CheckBox cbRx = new CheckBox { IsChecked = true, Height = 20, VerticalAlignment = VerticalAlignment.Top };
            TextBlock tb2 = new TextBlock() { TextWrapping = TextWrapping.Wrap, Text = CommonResources.LocalizationResources.MacroDriveCheckboxMessage, VerticalAlignment = VerticalAlignment.Center };
            rxGrid.Children.Add(cbRx);
            rxGrid.Children.Add(tb2);
            Grid.SetRow(cbRx, 0);
            Grid.SetColumn(cbRx, 0);
            Grid.SetRow(tb2, 0);
            Grid.SetColumn(tb2, 1);

            // CANopen 
            Grid canopenGrid = new Grid()
            {
                Margin = new Thickness(0, 5, 0, 5),
                ColumnDefinitions =
                                  {
                                      new ColumnDefinition() { Width = GridLength.Auto },
                                      new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) }
                                  },
                RowDefinitions =
                                  {
                                      new RowDefinition() { Height = GridLength.Auto },
                                      new RowDefinition() { Height = GridLength.Auto }
                                  }
            };
            CheckBox cbCan = new CheckBox { IsChecked = false, Height = 20, VerticalAlignment = VerticalAlignment.Top, IsEnabled = false };
            TextBlock tb3 = new TextBlock() { TextWrapping = TextWrapping.Wrap, Text = CommonResources.LocalizationResources.MacroCanopenCheckboxMessage, FontWeight = FontWeights.Bold, VerticalAlignment = VerticalAlignment.Center };
            canopenGrid.Children.Add(cbCan);
            canopenGrid.Children.Add(tb3);
            Grid.SetRow(cbCan, 0);
            Grid.SetColumn(cbCan, 0);
            Grid.SetRow(tb3, 0);
            Grid.SetColumn(tb3, 1);

            // Add children in stack panel
            if (conversionTypeRsDetected)
            {
                contentpanel.Children.Add(rsComGrid);
            }

            if (conversionTypeTx1Detected)
            {
                contentpanel.Children.Add(rxGrid);
            }

            if (conversionCanopenDetected)
            {
                contentpanel.Children.Add(canopenGrid);
            }

            // Add Stackpanel in main grid
            Grid.SetColumn(contentpanel, 0);
            Grid.SetColumnSpan(contentpanel, 2);
            Grid.SetRow(contentpanel, 1);

            DialogBoxHelper.Display(contentpanel, LocalizationResources.dlgQuestionTitle, CommonResources.LocalizationResources.MacroTwidoConversionMessage, InformationLevel.Question);

            // A type is kept only if it was detected, so a checked box whose row was never shown
            // adds nothing.
            if (conversionTypeRsDetected && cbRsCom.IsChecked != null && cbRsCom.IsChecked.Value)
            {
                converForcedTypes |= MacroConversionFlag.TypeRs;
            }

            if (conversionTypeTx1Detected && cbRx.IsChecked != null && cbRx.IsChecked.Value)
            {
                converForcedTypes |= MacroConversionFlag.TypeTx1;
            }

            return converForcedTypes;
        }

        /// <summary>
        /// It defines how to behavior when an object is dropped.
        /// </summary>
        /// <param name="e">drag event argument.</param>
        protected override void OnDrop(System.Windows.DragEventArgs e)
        {
            // Dropping anywhere on the window ends the current drag in the drag and drop service.
            ServiceLocator.Current.GetInstance<IDragAndDropService>().DragEnd();
        }

        /// <summary>
        /// The shared lock and the AlreadyCreated flag allow one report preview at a time. Pending
        /// view edits are applied first, then the bill of materials preview is shown modally; its
        /// content is detached from the popup before the view is disposed at the end of the using
        /// block.
        /// </summary>
        private void PrintBomExecute(object sender, ExecutedRoutedEventArgs e)
        {
            lock (ReportPreviewView.Lock)
            {
                if (!ReportPreviewView.AlreadyCreated)
                {
                    OnProjectExporting();

                    using (var reportPreviewView = new ReportPreviewView(true))
                    {
                        var popupWindows = this.CreatePrintAssistant(reportPreviewView, CommonResources.LocalizationResources.PrintPreview);
                        HelpProperty.SetSectionId(popupWindows, "ReportPreviewBom");
                        popupWindows.ShowDialog();
                        popupWindows.PopupContent = null;
                    }
                }
            }
        }

        /// <summary>
        /// Print settings are shown modally, and the content is detached from the popup before the
        /// using block disposes the view.
        /// </summary>
        private void PrintSettingsExecute(object sender, ExecutedRoutedEventArgs e)
        {
            using (var reportConfigurationView = new ReportConfigurationView())
            {
                // Create pop-up
                var popupWindows = new PopupWindows
                                   {
                                       Owner = Application.Current.MainWindow,
                                       WindowStyle = WindowStyle.None,
                                       Height = PrintSetupHeight,
                                       Width = PrintSetupWidth,
                                       ResizeMode = ResizeMode.CanResize,
                                       WindowStartupLocation = WindowStartupLocation.CenterOwner,
                                       Title = CommonResources.LocalizationResources.PrintSettings,
                                       PopupContent = reportConfigurationView,
                                       MinHeight = 300,
                                       MinWidth = 300
                                   };

                // Add help management
                HelpSubscriptionHelper.SubscribeF1ToHelp(popupWindows);

                // Show pop-up
                popupWindows.ShowDialog();
                popupWindows.PopupContent = null;
            }
        }

        private void PrintExecute(object sender, ExecutedRoutedEventArgs e)
        {
            lock (ReportPreviewView.Lock)
            {
                if (!ReportPreviewView.AlreadyCreated)
                {
                    // OnProjectExporting keeps datagrids alive, disposing them leads to crashes when printing global variables
                    OnProjectExporting();

                    // Creation of contentPanel disposed following of the popup, cannot be created in using (it destroys all contents of the tabs inside !)
                    var reportPreviewView = new ReportPreviewView(false);

                    // Create pop-up
                    var popupWindows = this.CreatePrintAssistant(reportPreviewView, CommonResources.LocalizationResources.PrintPreview);
                    HelpProperty.SetSectionId(popupWindows, "ReportPreview");
                    // Shown non-modally, so the method returns while the preview stays open and
                    // the lock only covers its creation.
                    popupWindows.Show();
                }
            }
        }

        /// <summary>
        /// Printing is allowed only when no operation runs, the application is offline, no report
        /// preview exists yet and the presenter allows viewing the project.
        /// </summary>
        private void PrintCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e != null)
            {
                e.CanExecute = !_mainPresenter.ApplicationContext.OperationInProgress 
                    && !_mainPresenter.ApplicationContext.IsConnected
                    && !ReportPreviewView.AlreadyCreated
                    && _mainPresenter.CanViewProject;
            }
        }

        /// <summary>
        /// Builds the resizable print preview popup owned by the main window, with F1 help, and
        /// registers Border and Canvas resolvers so report elements get their help section through
        /// ControlTarget.
        /// </summary>
        private PopupWindows CreatePrintAssistant(ReportPreviewView reportPreviewView, string title)
        {
            var popupWindows = new PopupWindows
                               {
                                   Owner = Application.Current.MainWindow,
                                   WindowStyle = WindowStyle.None,
                                   Height = PrintHeight,
                                   Width = PrintWidth,
                                   ResizeMode = ResizeMode.CanResize,
                                   WindowStartupLocation = WindowStartupLocation.CenterOwner,
                                   Title = CommonResources.LocalizationResources.PrintPreview,
                                   PopupContent = reportPreviewView,
                                   MinHeight = 300,
                                   MinWidth = 300,
                                   OnCloseDisposeContent = true
                               };

            // Add help management
            HelpSubscriptionHelper.SubscribeF1ToHelp(popupWindows);
            HelpSubscriptionHelper.RegisterType(typeof(Border), ControlTarget);
            HelpSubscriptionHelper.RegisterType(typeof(Canvas), ControlTarget);

            return popupWindows;
        }

        /// <summary>
        /// Trace is enabled only when a watch list controller exists, the simulator runs or the
        /// connection is synchronised, the selected watch list is selected, at least one of its
        /// items is traced, and the context accepts another trace for that list's id.
        /// </summary>
        private void TraceCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e != null)
            {
                e.CanExecute = _programController.WatchListController != null 
                    && (_programController.WatchListController.ApplicationContext.IsSimuLaunched || _programController.WatchListController.ApplicationContext.ConnectedAndSync)
                    && _programController.WatchListController.SelectedWatchList != null && _programController.WatchListController.SelectedWatchList.IsSelected
                    && _programController.WatchListController.SelectedWatchList.WatchListItemsViewModel.Any(x => x.IsTraced)
                    && _programController.WatchListController.ApplicationContext.CanAddWatchListTracing(_programController.WatchListController.SelectedWatchList.Entity.Id);
            }
        }

        /// <summary>
        /// Opens one trace window at a time; a later call only restores it from minimized. Opening
        /// selects the trace item in the program tree, registers tracing for the selected watch
        /// list and builds the view model from its traced items and the time base.
        /// </summary>
        private void TraceExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (_traceViewPopupWindows == null)
            {
                var eventArgs = new ProgramTreeSelectionChangeEventArgs { ProgramTreeItemType = ProgramTreeItemType.Trace };
                PresenterHelper.Publish<ProgramTreeSelectionChangeEvent, ProgramTreeSelectionChangeEventArgs>(eventArgs);

                _programController.WatchListController.ApplicationContext.AddWatchListTracing(_programController.WatchListController.SelectedWatchList.Entity.Id);
                _programController.WatchListController.IsTracing = true;
                // The id and controller are captured now, so the Closed handler removes tracing
                // for the list that was traced even if the selection changes meanwhile.
                var watchListId = _programController.WatchListController.SelectedWatchList.Entity.Id;
                var watchListController = _programController.WatchListController;

                _traceViewPopupWindows = new PopupWindows
                {
                    Owner = Application.Current.MainWindow,
                    WindowStyle = WindowStyle.None,
                    Height = 720,
                    Width = 950,
                    MinHeight = 150,
                    MinWidth = 150,
                    ResizeMode = ResizeMode.CanResize,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Title = LocalizationResources.TraceWindowTitle,
                    PopupContent = new TraceView()
                };

                // Add help management
                HelpSubscriptionHelper.SubscribeF1ToHelp(_traceViewPopupWindows);

                var traceViewModel = new TraceViewModel(_traceViewPopupWindows, _programController.WatchListController.SelectedWatchList.WatchListItemsViewModel.Where(x => x.IsTraced), (int)_programController.WatchListController.TraceTimeBase);
                _traceViewPopupWindows.PopupContent.DataContext = traceViewModel;

                _traceViewPopupWindows.Show();

                // On closing, unexported data prompts Yes or No, plus Cancel when the view model
                // allows it. Yes exports before closing, Cancel keeps the window open and notifies
                // the view model, No closes without export. The flag set first makes the Closed
                // handler skip its own question.
                _traceViewPopupWindows.Closing += (s, args) =>
                    {
                        traceViewModel.AskForSaveBeforeClosing = true;

                        if (!traceViewModel.AreAllDataExported && traceViewModel.ShowExportDataCommand.CanExecute(null))
                        {
                            var responses = QuestionResponses.Yes | QuestionResponses.No;

                            if (traceViewModel.AllowCancelClose)
                            {
                                responses |= QuestionResponses.Cancel;
                            }

                            var dialogResult = this.Ask(LocalizationResources.TraceSaveBeforeClosing,
                                                        LocalizationResources.TraceSaveBeforeClosingTitle,
                                                        InformationLevel.Question, responses);

                            switch (dialogResult)
                            {
                                case QuestionResponses.Yes:
                                    traceViewModel.ShowExportDataCommand.Execute(null);
                                    break;
                                case QuestionResponses.Cancel:
                                    args.Cancel = true;
                                    traceViewModel.ClosingCancelled();
                                    break;
                            }
                        }
                    };

                // After closing, a second Yes or No export question runs only if the flag is not
                // set and data is still unexported. Then the view model unsubscribes, the field is
                // cleared so the next command opens a new window, and tracing is removed for the
                // captured watch list.
                _traceViewPopupWindows.Closed += (s, args) =>
                {
                    if (traceViewModel.ShowExportDataCommand.CanExecute(null) && !traceViewModel.AskForSaveBeforeClosing && !traceViewModel.AreAllDataExported)
                    {
                        if (_traceViewPopupWindows.WindowState == WindowState.Minimized)
                        {
                            _traceViewPopupWindows.WindowState = WindowState.Normal;
                        }

                        var dialogResult = this.Ask(LocalizationResources.TraceSaveBeforeClosing, LocalizationResources.TraceSaveBeforeClosingTitle, InformationLevel.Question, QuestionResponses.Yes | QuestionResponses.No);

                        if (dialogResult == QuestionResponses.Yes)
                        {
                            traceViewModel.ShowExportDataCommand.Execute(null);
                        }
                    }

                    traceViewModel.UnsubscribeEvent();

                    _traceViewPopupWindows = null;

                    watchListController.ApplicationContext.RemoveWatchListTracing(watchListId);
                    watchListController.IsTracing = false;
                };
            }
            else
            {
                if (_traceViewPopupWindows.WindowState == WindowState.Minimized)
                {
                    _traceViewPopupWindows.WindowState = WindowState.Normal;
                }
            }
        }

        /// <summary>
        /// Open trace window, or null when none is open; TraceExecute uses it to keep a single
        /// instance.
        /// </summary>
        private PopupWindows _traceViewPopupWindows;

        /// <summary>
        /// System settings can only be opened while disconnected.
        /// </summary>
        private void SettingsCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e != null)
            {
                e.CanExecute = !_mainPresenter.ApplicationContext.IsConnected;
            }
        }

        /// <summary>
        /// Opens the system settings popup modally at a fixed, non-resizable size.
        /// </summary>
        private void SettingsExecute(object sender, ExecutedRoutedEventArgs e)
        {
            var popupWindows = new PopupWindows { Owner = Application.Current.MainWindow, WindowStyle = WindowStyle.None, Height = 730, Width = 800, ResizeMode = ResizeMode.NoResize, WindowStartupLocation = WindowStartupLocation.CenterOwner, Title = CommonResources.LocalizationResources.labelSystemSettings };
            popupWindows.PopupContent = new SystemSettingsView(popupWindows);
            HelpSubscriptionHelper.SubscribeF1ToHelp(popupWindows);
            popupWindows.ShowDialog();
            popupWindows.Focus();
        }

        /// <summary>
        /// Backing fields for the tab switching commands, each created on first access.
        /// </summary>
        private ICommand _switchToLeftTabCommand;
        private ICommand _switchToRightTabCommand;

        public ICommand SwitchToLeftTabCommand
        {
            get
            {
                return _switchToLeftTabCommand
                       ?? (_switchToLeftTabCommand =
                           new RelayCommand(NavigateToLeftTab));
            }
        }

        public ICommand SwitchToRightTabCommand
        {
            get
            {
                return _switchToRightTabCommand
                       ?? (_switchToRightTabCommand =
                           new RelayCommand(NavigateToRightTab));
            }
        }
        /// <summary>
        /// Ctrl+F. In the program tab, focus inside a ladder POU shows cross references from the
        /// ladder; focus inside a data grid uses the address of the selected watched object, or
        /// else of the grid's selected item. In the editor view, the selected address is searched
        /// in the program task's workspace views and the program tab is selected. The program tab
        /// is always selected at the end, and the cross reference search view opens when nothing
        /// was searched.
        /// </summary>
        private void SearchExecute(object obj)
        {
            bool searched = false;
            foreach (var view in taskSelector.TaskSelected.AvailableViews)
            {
                var programView = view.Module as ModuleProgramWorkspaceView;
                if (programView != null)
                {
                    var presenter = programView.Presenter;
                    if (presenter != null)
                    {
                        var obj1 = Keyboard.FocusedElement as DependencyObject;
                        if (obj1 != null)
                        {
                            var elementView = XamlHelper.TryFindParent<PouView>(obj1);
                            if (elementView != null && presenter.ShowCrossRefFromLadderCommandCanExecute())
                            {
                                searched = true;
                                presenter.ShowCrossRefFromLadderCommandExecute();
                            }
                            else
                            {
                                var grid = XamlHelper.TryFindParent<DataGridControl>(obj1);
                                if (grid != null)
                                {
                                    // With no selection the address stays empty, and whether an
                                    // empty search runs is left to the command's CanExecute.
                                    var value = string.Empty;
                                    if (presenter.WatchListController.SelectedWatchedObject != null &&
                                        presenter.WatchListController.SelectedWatchedObject.BaseObject != null)
                                    {
                                        value = presenter.WatchListController.SelectedWatchedObject.BaseObject.Address;
                                    }
                                    else
                                    {
                                        var viewModel = grid.SelectedItem as IDataConfigurationViewModel;
                                        if (viewModel != null && viewModel.BaseObject != null)
                                        {
                                            value = viewModel.BaseObject.Address;
                                        }
                                    }

                                    if (presenter.ShowCrossRefFromGridsCommand.CanExecute(value))
                                    {
                                        searched = true;
                                        presenter.ShowCrossRefFromGridsCommand.Execute(value);
                                    }
                                }
                            }
                        }
                    }
                }

                var editorView = view.Module as ModuleEditorView;
                if (editorView != null)
                {
                    var address = editorView.GetSelectedAddress();

                    foreach (var programTreeView in _userTaskManager.Tasks[2].AvailableViews)
                    {
                        var treeView = programTreeView.Module as ModuleProgramWorkspaceView;
                        if (treeView != null)
                        {
                            var presenter = treeView.Presenter;
                            if (presenter != null && presenter.ShowCrossRefFromGridsCommand.CanExecute(address))
                            {
                                searched = true;
                                presenter.ShowCrossRefFromGridsCommand.Execute(address);
                            }
                        }
                    }

                    taskSelector.SelectTask(_userTaskManager.Tasks[2]);
                    _mainPresenter.CurrentTabItem = _userTaskManager.Tasks[2].Id;
                }
            }

            NavigateToSoftwareConfigrationTab();
            if (!searched)
            {
                NavigateToSearchWindow();
            }
        }

        /// <summary>
        /// Displays the differences between the project and the file given as arguments
        /// </summary>
        public void DisplayProjectAndFileDifferences(ProjectDescriptor project1, ProjectDescriptor project2)
        {
            // The two sides are labelled Project and File in the comparison view.
            CompareProjectsView.ShowComparison(project1, "Project", project2, "File");
        }
    }
}
