/*
 * Part of the main window that carries its routed commands and header and start-page dependency
 * properties, and handles exporting, global search, the macro conversion prompt, printing and key
 * forwarding. Most paths go through the views of a task, taken from taskSelector.TaskSelected or
 * UserTaskManager.Tasks, and act on their ModuleProgramWorkspaceView presenters or
 * ModuleEditorView modules. Both print-preview commands call OnProjectExporting before building a
 * ReportPreviewView, so the workspace presenters are told about the export before the report is
 * built. Print previews are gated by the shared ReportPreviewView.Lock and its AlreadyCreated
 * flag, which PrintCanExecute also checks. Key forwarding finds the current task through
 * _mainPresenter.CurrentTabItem, which SearchExecute updates when it switches tasks.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.StartPageCommissioning;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.ProjectManagement.Twido.Macros;
using JaldeMex.Automation.SoMachineBasic.Business.Services.DragAndDrop;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.AttachedProperties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.View;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;
using JaldeMex.CustomerSoftware.Pace.Shell.Controls;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using CommonResources = JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.MainApplication
{
    /// <summary>
    ///     Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : ShellWindow, IMainView, IStartPageCommissioningView, ICommonView
    {
        #region Routed Commands

        /// <summary>
        ///     Occurs when [settings command].
        /// </summary>
        public static readonly RoutedCommand SettingsCommand = new RoutedCommand("SettingsCommand", typeof(MainWindow));

        /// <summary>
        ///     Occurs when a new data model is set as example
        /// </summary>
        public static readonly RoutedCommand SaveAsExampleCommand = new RoutedCommand("SaveAsExampleCommand", typeof(MainWindow));

        /// <summary>
        ///     Occurs when [export project as SoCloud file command].
        /// </summary>
        public static readonly RoutedCommand ExportCurrentProjectAsSoCloudFileCommand = new RoutedCommand("ExportCurrentProjectAsSoCloudFileCommand", typeof(MainWindow));

        /// <summary>
        ///     Occurs when [print bom command].
        /// </summary>
        public static readonly RoutedCommand PrintBomCommand = new RoutedCommand("PrintBomCommand", typeof(MainWindow));

        /// <summary>
        ///     Occurs when [print settings command].
        /// </summary>
        public static readonly RoutedCommand PrintSettingsCommand = new RoutedCommand("PrintSettingsCommand", typeof(MainWindow));

        #endregion

        #region Dependency Properties
        
        /// <summary>
        /// Header project name of the dependency property
        /// </summary>
        public static readonly DependencyProperty HeaderProjectNameProperty = DependencyProperty.Register("HeaderProjectName", typeof(string), typeof(MainWindow), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Header application name of the dependency property
        /// </summary>
        public static readonly DependencyProperty HeaderApplicationNameProperty = DependencyProperty.Register("HeaderApplicationName", typeof(string), typeof(MainWindow), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Application reference of the start page dependency property
        /// </summary>
        public static readonly DependencyProperty StartPageApplicationCodeProperty = DependencyProperty.Register("StartPageApplicationCode", typeof(string), typeof(MainWindow), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Name of the start page dependency property
        /// </summary>
        public static readonly DependencyProperty StartPageApplicationNameProperty = DependencyProperty.Register("StartPageApplicationName", typeof(string), typeof(MainWindow), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Software family of the start page dependency property
        /// </summary>
        public static readonly DependencyProperty StartPageSoftwareFamilyProperty = DependencyProperty.Register("StartPageSoftwareFamily", typeof(string), typeof(MainWindow), new UIPropertyMetadata(string.Empty));
        
        /// <summary>
        /// Product range of the start page dependency property
        /// </summary>
        public static readonly DependencyProperty StartPageProductRangeProperty = DependencyProperty.Register("StartPageProductRange", typeof(string), typeof(MainWindow), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Application version of the start page dependency property
        /// </summary>
        public static readonly DependencyProperty ApplicationVersionProperty = DependencyProperty.Register("ApplicationVersion", typeof(string), typeof(MainWindow), new UIPropertyMetadata(string.Empty));
        
        #endregion
        
        #region Public methods

        /// <summary>
        /// This method is called when the project is exporting
        /// </summary>
        public void OnProjectExporting()
        {
            // The current view is asked to apply its changes only when it reports that it can, and
            // this happens before any presenter is notified of the export.
            if (CanApplyChangesInTheCurrentView())
                AskApplyChangesInTheCurrentView();

            // Only the views of the selected task are visited. Modules that are not a
            // ModuleProgramWorkspaceView, or that have no presenter yet, are skipped.
            foreach (var view in taskSelector.TaskSelected.AvailableViews)
            {
                var module = view.Module as ModuleProgramWorkspaceView;
                if (module != null && module.Presenter != null)
                    module.Presenter.OnProjectExporting();
            }
        }
        
        /// <summary>
        /// This method execute global search
        /// </summary>
        /// <param name="obj">Selected address in global search bar of main window</param>
        public void SearchExecute(object obj)
        {
            /* When select a variable in Search View
               1. If program editor module before editor module is selected, then filter the result
               in the program editor module
               2. Otherwise select the program editor module then filter the result */
            foreach (var view in taskSelector.TaskSelected.AvailableViews)
            {
                // Program workspace branch: the address comes from that module's own selection and
                // is used to show cross-references inside the same module.
                var moduleView = view.Module as ModuleProgramWorkspaceView;

                if (moduleView != null)
                {
                    // The address stays empty when nothing is selected. The empty string is still
                    // passed to CanExecute, which decides whether the grid path can run.
                    var selectedAdress = string.Empty;
                    var presenter = moduleView.Presenter;
                    if (presenter != null)
                    {
                        // A selection in the data object grid wins over a selection in the watch
                        // list. The watch list is read only when the grid has no selected object
                        // with a base object.
                        if (presenter.SelectedDataObjectVm != null && presenter.SelectedDataObjectVm.BaseObject != null)
                        {
                            selectedAdress = presenter.SelectedDataObjectVm.BaseObject.Address;
                        }
                        else if (presenter.WatchListController.SelectedWatchedObject != null && presenter.WatchListController.SelectedWatchedObject.BaseObject != null)
                        {
                            selectedAdress = presenter.WatchListController.SelectedWatchedObject.BaseObject.Address;
                        }
                        // The grid cross-reference is tried first with the chosen address. The
                        // ladder cross-reference runs only when the grid command refuses that
                        // address.
                        if (presenter.ShowCrossRefFromGridsCommand.CanExecute(selectedAdress))
                        {
                            presenter.ShowCrossRefFromGridsCommand.Execute(selectedAdress);
                        }
                        else if (presenter.ShowCrossRefFromLadderCommandCanExecute())
                        {
                            presenter.ShowCrossRefFromLadderCommandExecute();
                        }
                    }
                }

                // Editor branch: the editor's selected address is pushed to every workspace
                // presenter of UserTaskManager.Tasks[2], and then that task is selected.
                var editorModuleView = view.Module as ModuleEditorView;
                if (editorModuleView != null)
                {
                    var adress = editorModuleView.GetSelectedAddress();
                    foreach (var moduleShown in UserTaskManager.Tasks[2].AvailableViews)
                    {
                        var showModuleView = moduleShown.Module as ModuleProgramWorkspaceView;
                        if (showModuleView != null)
                        {
                            var presenter = showModuleView.Presenter;
                            if (presenter != null && presenter.ShowCrossRefFromGridsCommand.CanExecute(adress))
                                presenter.ShowCrossRefFromGridsCommand.Execute(adress);
                        }
                    }
                    // Selecting the task and storing its Id in CurrentTabItem keeps the two in
                    // step. OnMouseBinding uses CurrentTabItem to find which task receives keys.
                    taskSelector.SelectTask(UserTaskManager.Tasks[2]);
                    _mainPresenter.CurrentTabItem = UserTaskManager.Tasks[2].Id;
                }
            }
            // Both navigations run after the loop in every case, even when no view matched either
            // module type.
            NavigateToSoftwareConfigrationTab();
            NavigateToSearchWindow();
        }

        /// <summary>
        /// Shows the conversion popup depending on the call.
        /// If the project is opened, the Module BOM asks for Soft/Drives selection, the boolean is a "IsFromModuleBOM" param
        /// </summary>
        /// <param name="detectedTypes">Detected types from macro conversions</param>
        /// <returns>The selected types for conversion</returns>
        public MacroConversionFlag AskMacroTypesAllowedToBeConverted(MacroConversionFlag detectedTypes)
        {
            // Each flag is tested on its own, so a value with both TypeRs and TypeTx1 set
            // shows both checkboxes.
            var communicationTypeDetected = ((detectedTypes & MacroConversionFlag.TypeRs) == MacroConversionFlag.TypeRs);
            var driveTypeDetected = ((detectedTypes & MacroConversionFlag.TypeTx1) == MacroConversionFlag.TypeTx1);

            // The result starts as None, so a type that was not detected, or whose box was
            // cleared, never appears in the returned flags.
            var types = MacroConversionFlag.None;

            // Layout: row 0 holds this icon in column 0 and the message in column 1. Row 1 holds
            // the checkbox panel spanning both columns.
            var questionMarkerBorder = new Border
            {
                Margin = new Thickness(0, 0, 18, 0), 
                Height = 48, 
                Width = 48, 
                HorizontalAlignment = HorizontalAlignment.Left, 
                VerticalAlignment = VerticalAlignment.Center, 
                Background = (Brush)FindResource("SEShape_StatusColorL_Question")
            };
            Grid.SetColumn(questionMarkerBorder, 0);
            Grid.SetRow(questionMarkerBorder, 0);

            var textContent = new TextBlock
            {
                FontFamily = new FontFamily("Arial Rounded MT Bold"), 
                Text = CommonResources.LocalizationResources.MacroTwidoConversionMessage, 
                VerticalAlignment = VerticalAlignment.Center, 
                TextAlignment = TextAlignment.Left, 
                TextWrapping = TextWrapping.Wrap, 
                FontSize = 18
            };
            Grid.SetColumn(textContent, 1);
            Grid.SetRow(textContent, 0);

            // Both boxes start checked. If the user just presses OK, every detected type is
            // returned.
            var checkBoxCom = new CheckBox {IsChecked = true, Height = 20, Content = CommonResources.LocalizationResources.MacroComCheckboxMessage};
            var checkBoxDrv = new CheckBox {IsChecked = true, Height = 20, Content = CommonResources.LocalizationResources.MacroDriveCheckboxMessage};

            var panelTypes = new StackPanel
            {
                Orientation = Orientation.Vertical, 
                Margin = new Thickness(0, 10, 0, 0)
            };
            // A checkbox is added only for a detected type. Undetected boxes still exist but are
            // never shown, and the reads below ignore them because they also test the detected
            // flag.
            if(communicationTypeDetected)
                panelTypes.Children.Add(checkBoxCom);
            if(driveTypeDetected)
                panelTypes.Children.Add(checkBoxDrv);

            Grid.SetColumn(panelTypes, 0);
            Grid.SetColumnSpan(panelTypes, 2);
            Grid.SetRow(panelTypes, 1);

            var contentGrid = new Grid()
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition {Width = GridLength.Auto},
                    new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star)}
                },
                RowDefinitions =
                {
                    new RowDefinition {Height = GridLength.Auto},
                    new RowDefinition {Height = GridLength.Auto}
                }
            };
            contentGrid.Children.Add(questionMarkerBorder);
            contentGrid.Children.Add(textContent);
            contentGrid.Children.Add(panelTypes);

            // OK is the only button. The choice is expressed only through the checkboxes, never
            // through the dialog result.
            // ShowDialog blocks until the dialog closes, so the checkbox states read below are the
            // final ones.
            JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.MessageDialogBox.ShowDialog(
                JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.dlgQuestionTitle,
                contentGrid, string.Empty, DialogIcon.None, DialogButtons.OK, Application.Current.MainWindow);

            // IsChecked is a nullable bool, and null counts as not selected. Example:
            // detectedTypes = TypeRs | TypeTx1 and the user clears the drive box, so only TypeRs
            // is OR-ed in and the method returns TypeRs.
            if (communicationTypeDetected && checkBoxCom.IsChecked != null && checkBoxCom.IsChecked.Value)
            {
                types |= MacroConversionFlag.TypeRs;                
            }
            if (driveTypeDetected && checkBoxDrv.IsChecked != null && checkBoxDrv.IsChecked.Value)
            {
                types |= MacroConversionFlag.TypeTx1;                
            }

            return types;
        }
        #endregion

        /// <summary>
        ///   Called when a drop occurs
        /// </summary>
        /// <param name="e">The drag events arguments</param>
        protected override void OnDrop(DragEventArgs e)
        {
            // Any drop on the window ends the drag operation held by the drag-and-drop service.
            // The drop data is not read here.
            ServiceLocator.Current.GetInstance<IDragAndDropService>().DragEnd();
        }

        private void PrintBomExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // The lock plus the AlreadyCreated test keep a second preview from opening while one
            // exists. PrintExecute uses the same lock and flag.
            lock (ReportPreviewView.Lock)
            {
                if (!ReportPreviewView.AlreadyCreated)
                {
                    OnProjectExporting();
                    // The BOM preview is modal, so the using block disposes the view only after
                    // the dialog has closed. The constructor argument is true here and false in
                    // PrintExecute, and the rest of the path is shared.
                    using (var reportPreviewView = new ReportPreviewView(true))
                    {
                        var subWindow = CreatePrintAssistant(reportPreviewView, CommonResources.LocalizationResources.PrintPreview);
                        HelpProperty.SetSectionId(subWindow, "ReportPreviewBom");
                        subWindow.ShowDialog();
                        // The view is detached from the popup after the dialog returns and before
                        // the using block disposes it.
                        subWindow.PopupContent = null;
                    }
                }
            }
        }

        private void PrintSettingsExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // The settings view lives inside a modal 1000 by 600 popup. ShowDialog blocks, so the
            // view is disposed only after the window has closed.
            using (var reportPrintSettings = new ReportConfigurationView())
            {
                // Set-up the subwindow
                var subWindow = new PopupWindows
                    {
                        Owner = Application.Current.MainWindow,
                        WindowStyle = WindowStyle.None,
                        Height = 600,
                        Width = 1000,
                        ResizeMode = ResizeMode.CanResize,
                        WindowStartupLocation = WindowStartupLocation.CenterOwner,
                        Title = CommonResources.LocalizationResources.PrintSettings,
                        PopupContent = reportPrintSettings,
                        MinHeight = 300,
                        MinWidth = 300,
                    };
                // F1 help is subscribed on this popup instance, and its section id is set so the
                // help resolves to the report settings section.
                HelpSubscriptionHelper.SubscribeF1ToHelp(subWindow);
                HelpProperty.SetSectionId(subWindow, "ReportSettings");
                subWindow.ShowDialog();
                subWindow.PopupContent = null;
            }
        }
       
        private void PrintExecute(object sender, ExecutedRoutedEventArgs e)
        {
            lock (ReportPreviewView.Lock)
            {
                if (!ReportPreviewView.AlreadyCreated)
                {
                    OnProjectExporting();
                    // No using block here, because Show returns at once while the preview stays
                    // open. CreatePrintAssistant sets OnCloseDisposeContent so the popup releases
                    // the view when it closes.
                    var reportPreviewView = new ReportPreviewView(false);
                    var subWindow = CreatePrintAssistant(reportPreviewView, CommonResources.LocalizationResources.PrintPreview);
                    HelpProperty.SetSectionId(subWindow, "ReportPreview");
                    // The window is non-modal, so the lock is released while the preview is still
                    // open. After that, only the AlreadyCreated flag keeps a second preview from
                    // opening.
                    subWindow.Show();
                }
            }
        }
       
       private void PrintCanExecute(object sender, CanExecuteRoutedEventArgs e)
       {
           // A null argument is ignored, and CanExecute keeps whatever value it already had.
           if (e != null)
           {
               // All four conditions must hold: no operation in progress, no connection, no
               // preview already open, and the start page not shown. If any one fails, the print
               // command is disabled.
               e.CanExecute = !_mainPresenter.ApplicationContext.OperationInProgress
                              && !_mainPresenter.ApplicationContext.IsConnected
                              && !ReportPreviewView.AlreadyCreated
                              && !IsStartPageShown;
           }
       }
       
       /// <summary>
       /// Builds a resizable, maximizable 1024 by 768 popup owned by the main window and centred on
       /// it. The minimum size is 300 by 300, and the content is disposed when the window closes.
       /// </summary>
       private PopupWindows CreatePrintAssistant(ReportPreviewView reportPreviewView, string title)
        {
            // Set-up the subwindow
            var subWindow = new PopupWindows
                {
                    Owner = Application.Current.MainWindow,
                    WindowStyle = WindowStyle.None,
                    Height = 768,
                    Width = 1024,
                    ResizeMode = ResizeMode.CanResize,
                    CanMaximize = true,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Title = CommonResources.LocalizationResources.PrintPreview,
                    PopupContent = reportPreviewView,
                    MinHeight = 300,
                    MinWidth = 300,
                    OnCloseDisposeContent = true
                };

            // Every component inside print assistant is detailed for help subscription
            // 1) The help subscription is called on a new instance of popup window
            // F1 help is subscribed per new popup instance. Border and Canvas are then registered
            // so those elements resolve their own help sections.
            HelpSubscriptionHelper.SubscribeF1ToHelp(subWindow);
            // These registrations run again on every call, once for each preview window created.
            HelpSubscriptionHelper.RegisterType(typeof(Border), ControlTarget);
            HelpSubscriptionHelper.RegisterType(typeof(Canvas), ControlTarget);
            return subWindow;
        }
        
        /// <summary>
        /// Keys whose source is a TextBox return at once, so typing in a text field is never
        /// forwarded to the modules as a command.
        /// </summary>
        private void OnMouseBinding(object s, KeyEventArgs e)
        {
            if (e.OriginalSource is System.Windows.Controls.TextBox)
                return;

            if (!IsStartPageShown)
            {
                // The task is matched by CurrentTabItem. If no task has that Id, or the start page
                // is shown, no key is forwarded.
                var task = UserTaskManager.Tasks.FirstOrDefault(t => t.Id == _mainPresenter.CurrentTabItem);

                if (task != null)
                {
                    foreach (var view in task.AvailableViews)
                    {
                        var viewProgramWorkspace = view.Module as ModuleProgramWorkspaceView;

                        // The workspace presenter gets the key only when there is an active
                        // keyboard source. It also needs either no connection, or a connection
                        // that still allows program editing.
                        if (viewProgramWorkspace != null && viewProgramWorkspace.Presenter != null && Keyboard.PrimaryDevice.ActiveSource != null)
                        {
                            if (!_mainPresenter.ApplicationContext.IsConnected || _mainPresenter.ApplicationContext.CanEditProgram)
                                viewProgramWorkspace.Presenter.ExternKeyCommand(e);
                        }

                        var viewSourceEditor = view.Module as ModuleEditorView;

                        // The editor module gets the key whenever there is an active keyboard
                        // source, whatever the connection state.
                        if (viewSourceEditor != null && Keyboard.PrimaryDevice.ActiveSource != null)
                            viewSourceEditor.PropagateExternalKey(e);
                    }
                }
            }
        }
    }
}
