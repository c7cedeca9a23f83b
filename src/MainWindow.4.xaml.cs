/*
 * Opens or creates the startup project, customizes the start page and task tabs on load, and
 * coordinates the views when the user switches tasks. On load, the launcher id, file path and
 * device type in the global settings decide whether a project is created, opened or left as the
 * default. When a launcher id is present, each result is reported through a gateway callback.
 * While the task selection is changing, the outgoing task's views are asked to apply or drop
 * pending edits, deactivated and unsubscribed, and the incoming task's views are activated,
 * subscribed and registered for watch-list monitoring. Progress-bar changes are mirrored to the
 * taskbar, and workspace dirty state and text-box edit events are forwarded to the main
 * presenter's undo/redo handling.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Xps;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Extensions;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Behaviors;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.CustomerSoftware.IdqsFoundations.Undo;
using JaldeMex.CustomerSoftware.Pace.Shell.Controls;
using JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskSelector.ViewModel;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.MainApplication
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : IMainView
    {
        /// <summary>
        /// Called when [loaded].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
           
            // A non-empty launcher id selects the launcher path, where every create or open
            // outcome is also reported back through a gateway callback held in a field.
            if (GlobalSettings.SoMachineOneLauncherId != Guid.Empty)
            {
                _gatewayDuplexCallBack = new GatewayDuplexCallBack(_mainPresenter);
                // Without a file path, the launcher branch falls through to a plain NewProject
                // call with no arguments.
                if (!string.IsNullOrEmpty(GlobalSettings.FileFullPath))
                {
                    var fileInfo = new FileInfo(GlobalSettings.FileFullPath);
                    // A device type means a new project for that device is created at the given
                    // path; without a device type the path is opened as an existing project file.
                    if (!string.IsNullOrEmpty(GlobalSettings.DeviceType))
                    {
                        // Returns a FoundDeviceStatus that is both reported to the callback and
                        // used to decide whether the path is kept.
                        var result = _mainPresenter.NewProject(GlobalSettings.DeviceType, fileInfo, true, false);
                        _gatewayDuplexCallBack.NotifyCreateProjectResult(result, fileInfo.FullName, GlobalSettings.DeviceType);
                        // The path is kept only when the result is ProjectFoundAndSameDeviceFound; any other
                        // result clears it, which also decides below whether the start page is
                        // hidden.
                        if(result!=FoundDeviceStatus.ProjectFoundAndSameDeviceFound)
                            GlobalSettings.FileFullPath = string.Empty;
                    }
                    else
                    {
                        var result2 = _mainPresenter.OpenFile(fileInfo, true);
                        // The device reference sent back is read from the CPU of the current
                        // project's PLC, cast to DeviceObject, whether or not the open succeeded.
                        _gatewayDuplexCallBack.NotifyOpenProjectResult(result2, fileInfo.FullName, ((DeviceObject)SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu).Reference);
                        // Clearing the path on failure keeps the start page from being hidden by
                        // the second condition at the check below.
                        if (result2 != OpenFileResult.Successful)
                            GlobalSettings.FileFullPath = string.Empty;                        
                    }
                }
                else
                {
                    _mainPresenter.NewProject();
                }
            }
            else if (!string.IsNullOrEmpty(GlobalSettings.FileFullPath))
            {
                // Without a launcher id, a non-empty path is opened with false as the second
                // argument, unlike the launcher branch, which passes true.
                var fileInfo = new FileInfo(GlobalSettings.FileFullPath);
                var result = _mainPresenter.OpenFile(fileInfo, false);
                if (result != OpenFileResult.Successful)
                    GlobalSettings.FileFullPath = string.Empty;
            }
            // The start page is hidden whenever a launcher id is set, even if the path was
            // cleared. Otherwise it is hidden only if a path survived. Example: a standalone start
            // whose open fails clears the path, so the start page stays visible.
            if (GlobalSettings.SoMachineOneLauncherId != Guid.Empty || !string.IsNullOrEmpty(GlobalSettings.FileFullPath))
                HideStartPage();

            // InitSwCompiler runs only when the project left current by the steps above is the
            // default project.
            if (_mainPresenter.CurrentProject.IsDefaultProject)
                _mainPresenter.InitSwCompiler();
            // Each FindName lookup and cast is null-checked, so if an element is absent, only that
            // customization is skipped and loading continues.
            var rssControl = startPage.FindName("rSSInformationsControl") as RssInformationControl;
            if (rssControl != null)
            {
                var expander = rssControl.FindName("expander") as Expander;
                if (expander != null)
                {

                    // The RSS expander starts collapsed. The handlers below hide it entirely while
                    // the options radio button is checked and show it again when it is unchecked.
                    expander.IsExpanded = false;
                    var radioButtonExpand = (startPage.FindName("BtnOptions") as RadioButton);
                    if (radioButtonExpand != null)
                    {
                        radioButtonExpand.Checked += (s, e2) => { expander.Visibility = Visibility.Collapsed; };
                        radioButtonExpand.Unchecked += (s, e2) => { expander.Visibility = Visibility.Visible; };
                    }
                }
            }
            var licenseAgreementControl = startPage.FindName("licenseAgreementControl") as LicenseAgreementControl;
            if (licenseAgreementControl != null)
            {
                var comboBox = licenseAgreementControl.FindName("cbxLanguage") as ComboBox;
                if (comboBox != null)
                {
                    // The print button is placed in the same Grid that holds the language combo
                    // box, so both that Grid and the license text box must be found.
                    var licenseReader = licenseAgreementControl.FindName("rtbLicenseReader") as RichTextBox;
                    var container = comboBox.Parent as Grid;
                    if(container!=null && licenseReader != null)
                    {
                        var containerChildren = container.Children;
                        var bt = new Button {Content = LocalizationResources.StartPageLicencePrint, Height = 25, Width = 100};
                        bt.HorizontalAlignment = HorizontalAlignment.Right;
                        bt.Margin = new Thickness(3,3,8,3);
                        // The command parameter is ignored. Each click snapshots the license text
                        // box content at that moment and prints the copy.
                        bt.Command = new RelayCommand(action =>
                        {
                            // The displayed document is serialized to XAML and loaded into a new
                            // FlowDocument, so the padding and column changes below affect only
                            // the printed copy.
                            var contentsReader = new TextRange(licenseReader.Document.ContentStart,
                                                              licenseReader.Document.ContentEnd);
                            
                            var mmScr = new MemoryStream();
                                               
                            // Save flow document in memory.  
                            contentsReader.Save(mmScr, DataFormats.Xaml);
                            // The stream must be rewound after Save; otherwise Load would start
                            // reading at the end and the copy would stay empty.
                            mmScr.Position = 0;
                            var fs = new FlowDocument();
                            // Get the content of FlowDocument from memory
                            var range = new TextRange(fs.ContentStart, fs.ContentEnd);
                            range.Load(mmScr, DataFormats.Xaml);
                            // This overload of CreateXpsDocumentWriter shows the print dialog and
                            // fills ia with the chosen printer's imageable area. It returns null
                            // when the dialog is cancelled, so nothing is printed.
                            PrintDocumentImageableArea ia = null;
                            var xpsDocumentWriter =
                                PrintQueue.CreateXpsDocumentWriter("SoMachineBasic Licence", ref ia);
                            if (xpsDocumentWriter != null && ia != null)
                            {
                                var paginatorSource = ((IDocumentPaginatorSource)fs).DocumentPaginator;

                                // Change the PageSize and PagePadding for the document to match the CanvasSize for the printer device.
                                paginatorSource.PageSize = new Size(ia.MediaSizeWidth, ia.MediaSizeHeight);
                                Thickness pagePadding = fs.PagePadding; // Used in default case.

                                // Each side uses the larger of the printer's unprintable margin
                                // and the document's own padding. Example: media width 816, origin
                                // 48 and extent 720 give a right margin of 816 - (48 + 720) = 48,
                                // which replaces a document padding of 20.
                                fs.PagePadding = new Thickness(
                                    Math.Max(ia.OriginWidth, pagePadding.Left),
                                    Math.Max(ia.OriginHeight, pagePadding.Top),
                                    Math.Max(ia.MediaSizeWidth - (ia.OriginWidth + ia.ExtentWidth), pagePadding.Right),
                                    Math.Max(ia.MediaSizeHeight - (ia.OriginHeight + ia.ExtentHeight), pagePadding.Bottom)
                                );
                                // An infinite column width keeps the text in a single column per
                                // page instead of letting the paginator split it into several.
                                fs.ColumnWidth = double.PositiveInfinity;
                                
                                // Send DocumentPaginator to the printer.
                                xpsDocumentWriter.Write(paginatorSource);
                            }
                        });
                        // The button is appended to the Grid's children without row or column
                        // settings, so it lands in the Grid's first cell.
                        containerChildren.Add(bt);
                    }
                }
            }
            // Only the first view that is a program workspace or a program tree gets its presenter
            // activated. The break stops the loop there, so list order decides which view that is.
            if (taskSelector.TaskSelected != null)
                foreach (var view in taskSelector.TaskSelected.AvailableViews)
                {
                    var programWorkspaceView = view.Module as ModuleProgramWorkspaceView;
                    var programTreeView = view.Module as ModuleProgramDataTreeView;
                    if (programWorkspaceView != null)
                    {
                        programWorkspaceView.Presenter.IsActive = true;
                        break;
                    }
                    if (programTreeView != null)
                    {
                        programTreeView.Presenter.IsActive = true;
                        break;
                    }
                }
            // The TabItems are taken from the task selector's visual tree. For each tab backed by
            // a TaskViewModel, the first Grid inside it receives a status icon chosen by the task
            // id. Tabs whose id matches none of the five ids get no icon.
            var listBoxItems = TreeHelper.FindVisualChildren<TabItem>(taskSelector);
            foreach (var taskItem in listBoxItems)
            {
                var taskItemViewModel = taskItem.DataContext as TaskViewModel;
                if (taskItemViewModel != null)
                {
                    var dockPanel = TreeHelper.FindVisualChild<Grid>(taskItem);
                    if (dockPanel != null)
                    {
                        if (taskItemViewModel.Id == ProgramTaskId)
                        {
                            // Every status icon is bound to the main presenter as its DataContext,
                            // so each icon reads its state from that shared presenter.
                            var tbStatus = new ProgramTabStatusIcon { DataContext = _mainPresenter };
                            dockPanel.Children.Add(tbStatus);
                        }
                        else if(taskItemViewModel.Id == HardwareTaskId)
                        {
                            var tbStatus = new HardwareTabStatusIcon { DataContext = _mainPresenter };
                            dockPanel.Children.Add(tbStatus);
                        }
                        else if (taskItemViewModel.Id == PropertiesTaskId)
                        {
                            var propertiesLockerIcon = new PropertiesTabStatusIcon { DataContext = _mainPresenter };
                            dockPanel.Children.Add(propertiesLockerIcon);
                        }
                        else if (taskItemViewModel.Id == DisplayTaskId)
                        {
                            var tbStatus = new DisplayTabStatusIcon { DataContext = _mainPresenter };
                            dockPanel.Children.Add(tbStatus);
                        }
                        else if (taskItemViewModel.Id == CommissiningTask)
                        {
                            var tbStatus = new CommissioningTabStatusIcon { DataContext = _mainPresenter };
                            dockPanel.Children.Add(tbStatus);
                        }
                    }
                }
            }

            // The new behaviour's TextBoxEditionChanging event is routed to the same handler that
            // the program tree presenter uses while its tab is active.
            var textBoxEditionBehaviour = new TextBoxEditionBehaviour();
            textBoxEditionBehaviour.TextBoxEditionChanging += OnTextBoxEditionChanging;
        }

        /// <summary>
        /// Called when [selected task changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="routedEventArgs">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void OnSelectedTaskChanged(object sender, RoutedEventArgs routedEventArgs)
        {
            // The undo stack is cleared on every task change, so undo and redo never reach back
            // into a previous tab.
            ServiceLocator.Current.GetInstance<IUndoManager>().ClearStack();

            // Pending ladder online changes are handled only while the application is connected
            // and in sync with the controller.
            if (_mainPresenter.ApplicationContext.ConnectedAndSync)
            {
                // Manage online changes
                var rungController = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>().GetSelectedRungController();

                var sendLadder = false;
                var revertLadder = false;
                // When the selected rung has undoable changes, they are sent if sending is allowed
                // and the user confirms, and reverted otherwise. With no undoable changes, both
                // flags stay false and only the online-change flag is reset.
                if (_mainPresenter.ConnectionPresenterAccess.UndoLadderChangesCanExecute(rungController))
                {
                    if (_mainPresenter.ConnectionPresenterAccess.SendLadderChangesCanExecute(rungController) &&
                        rungController.AttachedView.ConfirmSendOnlineChanges())
                        sendLadder = true;
                    else
                        revertLadder = true;
                }
                // The project's online-change flag is cleared before the send or revert is
                // executed, whichever of the two is chosen.
                _mainPresenter.CurrentProject.HasOnlineChange = false;

                if (sendLadder)
                    _mainPresenter.ConnectionPresenterAccess.SendLadderChangesExecute(rungController);
                else if (revertLadder)
                    _mainPresenter.ConnectionPresenterAccess.UndoLadderChangesExecute(rungController);
            }
        }

        /// <summary>
        /// Called when [progress bar value changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedPropertyChangedEventArgs{System.Double}"/> instance containing the event data.</param>
        private void OnProgressBarValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The taskbar expects a fraction, so the value is divided by 100; a bar value of 45
            // becomes 0.45.
            if (TaskbarItemInfo != null)
                TaskbarItemInfo.ProgressValue = e.NewValue/100;
        }

        /// <summary>
        /// Called when [progress bar visible changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnProgressBarVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The new visibility arrives boxed as a bool. Visible shows normal taskbar progress
            // and hidden removes it.
            if (TaskbarItemInfo != null)
                TaskbarItemInfo.ProgressState = (bool)e.NewValue ? System.Windows.Shell.TaskbarItemProgressState.Normal : System.Windows.Shell.TaskbarItemProgressState.None;
        }

        private void OnTaskSelectorSelectedTaskChanging(object sender,
                                                        TaskChangingCancellableRoutedEventArgs e)
        {
            // The views of the task being left are handled before the switch. The else-if chain
            // matches each view to at most one module type.
            foreach (var view in e.OldSelectedTask.Task.AvailableViews)
            {
                var programWorkspaceView = view.Module as ModuleProgramWorkspaceView;
                var moduleEditorView = view.Module as ModuleEditorView;
                var modulepropertiesView = view.Module as ModulePropertiesView;
                var moduleCommissioningView = view.Module as ModuleCommissioningView;
                var programTreeView = view.Module as ModuleProgramDataTreeView;
                if (programWorkspaceView != null)
                {
                    // The workspace is first given the chance to apply mapping changes, then
                    // deactivated. Its PropertyChanged subscription is removed to pair with the
                    // one added when a program tab is entered, so dirty tracking follows only the
                    // visible workspace.
                    programWorkspaceView.AskApplyMappingChanges();
                    programWorkspaceView.Presenter.IsActive = false;
                    programWorkspaceView.Presenter.PropertyChanged -= PresenterOnPropertyChanged;
                }
                else if (moduleEditorView != null)
                {
                    // Any drag in progress is stopped before the editor is asked to apply its
                    // mapping changes.
                    DragAndDropIconManager.Instance.StopDrag();
                    moduleEditorView.AskApplyMappingChanges();
                }
                else if (modulepropertiesView != null)
                {
                    modulepropertiesView.AskApplyChanges();                 
                }
                else if (moduleCommissioningView != null)
                {
                    var connectionUserControl =
                        TreeHelper.FindVisualChild<ConnectionModeUserControl>(moduleCommissioningView);
                    if (connectionUserControl != null && connectionUserControl.ConnectionPresenter != null)
                    {
                        // When leaving the commissioning tab, the password typed in the connection
                        // control is erased and the versioning controller is set back to locked.
                        var pb = TreeHelper.FindVisualChild<PasswordBox>(connectionUserControl);
                        if (pb != null)
                        {
                            pb.Password = string.Empty;
                        }
                        connectionUserControl.ConnectionPresenter.VersioningController.IsPasswordUnlocked = false;
                    }
                }
                else if (programTreeView != null)
                {
                    // Unsubscribing here pairs with the subscription made when a task with the
                    // program tree is entered, so the handler is attached at most once per
                    // activation.
                    programTreeView.Presenter.TextBoxEditionChanging -= OnTextBoxEditionChanging;
                    programTreeView.Presenter.IsActive = false;
                }
            }

            foreach (var view in e.NewSelectedTask.Task.AvailableViews)
            {
                var programWorkspaceView = view.Module as ModuleProgramWorkspaceView;
                var moduleCommissioningView = view.Module as ModuleCommissioningView;
                var moduleEditorView = view.Module as ModuleEditorView;
                var modulepropertiesView = view.Module as ModulePropertiesView;
                var moduleDisplayView = view.Module as ModuleDisplay;
                var programTreeView = view.Module as ModuleProgramDataTreeView;
                if (programWorkspaceView != null)
                {
                    // Only the program tab is monitored with the live connection state; the other
                    // tabs are registered with monitoring set to false.
                    WatchListHelper.Instance.MonitorTab(ApplicationTab.Program, programWorkspaceView.Presenter.ApplicationContext.ConnectedAndSync);
                    programWorkspaceView.Presenter.IsActive = true;
                    // Refreshes the workspace view model for the selected type.
                    programWorkspaceView.Presenter.UpdateViewModelAccordingToSelectedType();
                    programWorkspaceView.Presenter.PropertyChanged += PresenterOnPropertyChanged;

                }
                else if (moduleCommissioningView != null)
                    WatchListHelper.Instance.MonitorTab(ApplicationTab.Commissioning, false);
                else if (moduleEditorView != null)
                    WatchListHelper.Instance.MonitorTab(ApplicationTab.Hardware, false);
                else if (modulepropertiesView != null)
                    WatchListHelper.Instance.MonitorTab(ApplicationTab.Properties, false);
                else if (moduleDisplayView != null)
                    WatchListHelper.Instance.MonitorTab(ApplicationTab.Display, false);
                else if (programTreeView != null)
                {
                    programTreeView.Presenter.TextBoxEditionChanging += OnTextBoxEditionChanging;
                    programTreeView.Presenter.IsActive = true;
                }

            }

            // The new tab id is stored only after every view of both tasks has been processed.
            _mainPresenter.CurrentTabItem = e.NewSelectedTask.Id;
        }

        private void PresenterOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a "Dirty" change raised by a ProgramWorkspacePresenter is acted on. Whether
            // cancel-all is available is passed on as the undo/redo dirty state.
            var programWorkspacePresenter = sender as ProgramWorkspacePresenter;
            if (programWorkspacePresenter != null && e.PropertyName.Equals("Dirty"))
            {
                _mainPresenter.ManagingUndoRedoDirtyConfiguration(programWorkspacePresenter.CancelAllCommandCanExecute());
            }
        }

        private void OnTextBoxEditionChanging(object sender, UI.Controls.TextBoxEditionModeEventArgs e)
        {
            // The edit event is forwarded with its suspend reason and edition mode, and is ignored
            // if the main presenter is not yet set.
            if (_mainPresenter != null)
                _mainPresenter.ManagingUndoRedoTextBox(e.SuspendReason, e.EditionMode);
        }
    }
}
