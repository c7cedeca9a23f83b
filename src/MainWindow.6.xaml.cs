/*
 * Lets the main window carry out presenter requests by switching task tabs and then steering the
 * view inside the chosen tab. Tasks are reached by fixed index in UserTaskManager.Tasks: 0
 * properties, 1 hardware, 2 program, 3 display, 4 commissioning. Inside a tab, a view is found by
 * its Id in AvailableViews, and the window either publishes an event through PresenterHelper or
 * sets the selection on that view's presenter. Registration from the commissioning start page runs
 * on a background worker: RegWork does the work under a named mutex, and RegAfter re-enables the
 * page and reports the outcome. The remaining members handle password prompts and the pending
 * apply or cancel state of the views in the selected task.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO.Pipes;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.StartPageCommissioning;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleAskPassword;
using JaldeMex.Automation.SoMachineBasic.Registration.SeRegistration;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Commissioning;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioningTree;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioningTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleUserAccessManagement;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;
using JaldeMex.CustomerSoftware.Pace.Shell.Controls;
using JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskSelector.ViewModel;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Properties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCompareProjects;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModulePropertiesTree;

namespace JaldeMex.Automation.SoMachineBasic.MainApplication
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : ShellWindow,
                                      IMainView,
                                      IStartPageCommissioningView,
                                      ICommonView
    {
        #region Methods

        #region IMainView

        /// <summary>
        /// Switches to the hardware task, finds the "hardwareDataView" module and asks its tree to
        /// clear the current item. It returns true whether or not the tab switch or the view lookup
        /// succeeded.
        /// </summary>
        public bool NavigateToConfigErrorWindow()
        {
            // The bool result is ignored here, unlike in NavigateToEthernetConfigurationView, so
            // the lookup below runs even if the tab switch failed.
            NavigateToHardwareConfigurationTab();

            // The hardware task is read at index 1 directly, so this line needs at least two tasks
            // to exist.
            var targetView = UserTaskManager.Tasks[1].AvailableViews.FirstOrDefault(v => v.Id == "hardwareDataView");
            if(targetView != null && targetView.Module != null)
            {
                var treeView = targetView.Module as ModuleHardwareTree;
                if(treeView != null && treeView.Presenter != null)
                {
                    // Only the hardware tree's presence is checked. The selection itself goes
                    // through the event aggregator, and a null Device with the None type
                    // clears the tree's selection.
                    PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(new CurrentConfigurationItemChangeEventArgs
                    {
                        Type = ModuleHardwareTreeItemType.None,
                        Device = null
                    });
                }
            }
            return true;
        }

        /// <summary>
        /// Follows the same path as NavigateToConfigErrorWindow, but asks the hardware tree to
        /// select a serial port item instead of clearing the selection.
        /// </summary>
        public bool NavigateToConfigSerialLineWindow()
        {
            NavigateToHardwareConfigurationTab();

            var targetView = UserTaskManager.Tasks[1].AvailableViews.FirstOrDefault(v => v.Id == "hardwareDataView");
            if(targetView != null && targetView.Module != null)
            {
                var treeView = targetView.Module as ModuleHardwareTree;
                if(treeView != null && treeView.Presenter != null)
                {
                    // No device is given, so the port number chooses the item:
                    // SerialLinePortNumber = 1 targets the first serial line.
                    PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(new CurrentConfigurationItemChangeEventArgs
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
        /// The count check guards the index. With exactly two tasks, nothing is selected and false
        /// is returned, because index 2 does not exist.
        /// </summary>
        public bool NavigateToSoftwareConfigrationTab()
        {
            if(UserTaskManager.Tasks.Count > 2)
            {
                taskSelector.SelectTask(UserTaskManager.Tasks[2]);
            }
            return UserTaskManager.Tasks.Count > 2;
        }

        /// <summary>
        /// Same guard for the display task at index 3. The return value is true only when at least
        /// four tasks exist.
        /// </summary>
        public bool NavigateToDisplayTab()
        {
            if(UserTaskManager.Tasks.Count > 3)
            {
                taskSelector.SelectTask(UserTaskManager.Tasks[3]);
            }
            return UserTaskManager.Tasks.Count > 3;
        }

        /// <summary>
        /// Opens the programming task and points its tree at the report data entry. Unlike the
        /// hardware navigations, this sets the presenter's properties directly instead of
        /// publishing an event.
        /// </summary>
        public bool NavigateToSoftwareErrorWindow()
        {
            NavigateToSoftwareConfigrationTab();

            var targetView = UserTaskManager.Tasks[2].AvailableViews.FirstOrDefault(v => v.Id == "treeProgramView");
            if(targetView != null && targetView.Module != null)
            {
                var treeView = targetView.Module as ModuleProgramDataTreeView;
                if(treeView != null && treeView.Presenter != null)
                {
                    // The tree is switched to its Operation tab before an item is picked from the
                    // toolbox list that this tab shows.
                    treeView.Presenter.TabItemType = TabItemTypeEnum.Operation;
                    treeView.Presenter.SelectedToolboxItem = treeView.Presenter.ToolboxItemsList.FirstOrDefault(
                        item => item.Type == ProgramTreeItemType.ReportData);
                    // FirstOrDefault may return null here if the list has no ReportData item. In
                    // that case, setting IsSelected throws.
                    treeView.Presenter.SelectedToolboxItem.IsSelected = true;
                }
            }
            return true;
        }

        public bool NavigateToDisplayErrorWindow()
        {
            NavigateToDisplayTab();

            // Tasks[3] is read even when NavigateToDisplayTab returned false, so at least four
            // tasks must exist.
            var targetView = UserTaskManager.Tasks[3].AvailableViews.FirstOrDefault(v => v.Id == "displayPageListView");
            if (targetView != null && targetView.Module != null)
            {
                var treeView = targetView.Module as DisplayPageTreeView;
                // The page list presenter is checked through DataContext, because this module type
                // is tested without a Presenter property.
                if (treeView != null && treeView.DataContext is DisplayPageListPresenter)
                {
                    // Requests selection of the page error list, which is where display
                    // errors are shown.
                    var eventArgs = new SelectedPageChangeEventArgs(ApplicationOwnerType.PageError);
                    PresenterHelper.Publish<SelectedPageChangeEvent, SelectedPageChangeEventArgs>(eventArgs);
                }
            }
            return true;
        }

        /// <summary>
        /// Same pattern as NavigateToSoftwareErrorWindow, but it selects the Management tab and its
        /// task settings entry from the application item list.
        /// </summary>
        public bool NavigateToSoftwareManagementLevelWindow()
        {
           NavigateToSoftwareConfigrationTab();

            var targetView = UserTaskManager.Tasks[2].AvailableViews.FirstOrDefault(v => v.Id == "treeProgramView");
            if(targetView != null && targetView.Module != null)
            {
                var treeView = targetView.Module as ModuleProgramDataTreeView;
                if(treeView != null && treeView.Presenter != null)
                {
                    treeView.Presenter.TabItemType = TabItemTypeEnum.Management;
                    treeView.Presenter.SelectedApplicationItem = treeView.Presenter.ApplicationItemsList.FirstOrDefault(
                        item => item.Type == ProgramTreeItemType.TaskSettings);
                    // The item is marked IsSelected after it becomes SelectedApplicationItem, so
                    // the tree shows it as highlighted as well as current.
                    treeView.Presenter.SelectedApplicationItem.IsSelected = true;
                }
            }
            return true;
        }

        /// <summary>
        /// The commissioning task sits at index 4. False is returned, with nothing selected, when
        /// five or fewer tasks are not present.
        /// </summary>
        public bool NavigateToCommissioningWindow()
        {
            if(UserTaskManager.Tasks.Count > 4)
            {
                taskSelector.SelectTask(UserTaskManager.Tasks[4]);
            }
            return UserTaskManager.Tasks.Count > 4;
        }

        /// <summary>
        /// Opens the commissioning task and selects the connection entry in its tree. It returns
        /// true even when no root node is found.
        /// </summary>
        public bool NavigateToConnectionView()
        {
            NavigateToCommissioningWindow();

            var targetView = UserTaskManager.Tasks[4].AvailableViews.FirstOrDefault(v => v.Id == "commissioningTreeView");
            if(targetView != null && targetView.Module != null)
            {
                var treeView = targetView.Module as ModuleCommissioningTreeView;
                if(treeView != null && treeView.Presenter != null)
                {
                    // The connection entry is a child of the root node, so the root is located in
                    // the top-level ItemsList first.
                    var parentItem = treeView.Presenter.ItemsList.FirstOrDefault(i => i.Type == CommissioningTreeItemType.Root);
                    if (parentItem != null)
                    {
                        // Picks the connection under the root node. The root node itself is never
                        // selected.
                        treeView.Presenter.SelectedItem = parentItem.Children.FirstOrDefault(
                            child => child.Type == CommissioningTreeItemType.Connect);
                        treeView.Presenter.SelectedItem.IsSelected = true;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Unlike the other program-tree navigations, no presenter property is set. A workspace
        /// view change to the cross-reference item is published, and the presenter only has to
        /// exist.
        /// </summary>
        public bool NavigateToSearchWindow()
        {
            NavigateToSoftwareConfigrationTab();

            var targetView = UserTaskManager.Tasks[2].AvailableViews.FirstOrDefault(v => v.Id == "treeProgramView");
            if(targetView != null && targetView.Module != null)
            {
                var treeView = targetView.Module as ModuleProgramDataTreeView;
                if(treeView != null && treeView.Presenter != null)
                {
                    ProgramTreeSelectionChangeEventArgs s = new ProgramTreeSelectionChangeEventArgs() { ProgramTreeItemType = ProgramTreeItemType.CrossRef };
                    PresenterHelper.Publish<ProgramWorkspaceViewChangedEvent, ProgramTreeSelectionChangeEventArgs>(s);
                }
            }
            return true;
        }

        public bool NavigateToTraceView()
        {
            // Opens the trace view from every program tree view in the programming task,
            // without switching to that tab first.
            foreach (var targetView in UserTaskManager.Tasks[2].AvailableViews)
            {
                var treeView = targetView.Module as ModuleProgramDataTreeView;
                if (treeView != null)
                {
                    // The presenter is taken from DataContext. Views whose module is not a program
                    // tree, or whose DataContext is another type, are skipped.
                    var presenter = treeView.DataContext as ProgramTreePresenter;
                    if (presenter != null)
                    {
                        presenter.OpenTraceView();
                    }
                }

            }           
            return true;
        }

        /// <summary>
        /// Moves one tab to the left of the selected task. If the selected task is first, nothing
        /// happens. If IndexOf gives -1 because the task is not in the list, previousTabIndex is -2
        /// and nothing happens either. Example: selected index 2 selects Tasks[1].
        /// </summary>
        public void NavigateToLeftTab(object obj)
        {
            int tabIndex = UserTaskManager.Tasks.IndexOf(taskSelector.TaskSelected);

            int previousTabIndex = tabIndex - 1;

            if (previousTabIndex >= 0)
            {
                taskSelector.SelectTask(UserTaskManager.Tasks[previousTabIndex]);
                // Stores the new task's Id so the main presenter's current tab follows the
                // selector.
                _mainPresenter.CurrentTabItem = UserTaskManager.Tasks[previousTabIndex].Id;
            }
        }

        /// <summary>
        /// Moves one tab to the right. Example: with five tasks and index 4 selected, nextTabIndex
        /// 5 is not below 5, so nothing changes. An index of -1 gives 0 and selects the first task.
        /// </summary>
        public void NavigateToRightTab(object obj)
        {
            int tabIndex = UserTaskManager.Tasks.IndexOf(taskSelector.TaskSelected);

            int nextTabIndex = tabIndex + 1;

            if (nextTabIndex < UserTaskManager.Tasks.Count)
            {
                taskSelector.SelectTask(UserTaskManager.Tasks[nextTabIndex]);
                _mainPresenter.CurrentTabItem = UserTaskManager.Tasks[nextTabIndex].Id;
            }
        }

        public void ShowDisplayTabConfiguration(bool isShowed)
        {
            // The view model is read from the selector's DataContext. If it is not an
            // ITaskSelectorViewModel, the call does nothing.
            var vm = taskSelector.DataContext as ITaskSelectorViewModel;
            if (vm != null)
            {
                // The display task is at index 3 of AvailableTasks, so this line needs at least
                // four entries.
                var displayModuleTaskViewModel = vm.AvailableTasks[3];
                if (displayModuleTaskViewModel != null)
                {
                    displayModuleTaskViewModel.IsDisplayed = isShowed;
                }
            }
        }

        /// <summary>
        /// Reads the current application culture's name on every get and returns the Contact value
        /// that LanguageHelper holds for that language, so a culture change shows up on the next
        /// read.
        /// </summary>
        public string ContactLink
        {
            get
            {
                var cultureInfo = SoMachineBasicContext.Instance.ApplicationContext.ApplicationCulture;
                return LanguageHelper.GetLanguage(cultureInfo.Name).Contact;
            }
        }

        public void UpdateTaskSelectorItem(bool areItemsShowed, bool isXintuCpu)
        {
            // The hardware and program tabs follow areItemsShowed; the display tab also hides for
            // a Xintu controller.
            foreach (var tabItem in TreeHelper.FindVisualChildren<TabItem>(taskSelector))
            {
                // Tab items whose DataContext is not a TaskViewModel are left unchanged.
                var taskViewModel = tabItem.DataContext as TaskViewModel;
                if (taskViewModel == null)
                {
                    continue;
                }

                // Tasks other than hardware, program and display, such as properties, keep their
                // enabled state.
                if (taskViewModel.Id == HardwareTaskId || taskViewModel.Id == ProgramTaskId)
                {
                    tabItem.IsEnabled = areItemsShowed;
                }
                else if (taskViewModel.Id == DisplayTaskId)
                {
                    // Visibility and IsEnabled are set independently, so a collapsed display tab
                    // still gets areItemsShowed as its enabled state.
                    tabItem.Visibility = isXintuCpu ? Visibility.Collapsed : Visibility.Visible;
                    tabItem.IsEnabled = areItemsShowed;
                }
            }

            // With the tabs disabled, the properties tab is selected so no disabled tab stays
            // selected.
            if (!areItemsShowed)
            {
                SetUserTask(PropertiesTaskId);
            }
        }

        /// <summary>
        /// Returns false only when the hardware task cannot be selected. After that, it returns
        /// true even if the "hardwareDataView" module or its presenter is missing, in which case no
        /// Ethernet item is requested.
        /// </summary>
        public bool NavigateToEthernetConfigurationView()
        {
            if (!NavigateToHardwareConfigurationTab())
            {
                return false;
            }

            var targetView = UserTaskManager.Tasks[1].AvailableViews.FirstOrDefault(v => v.Id == "hardwareDataView");
            if (targetView != null && targetView.Module != null)
            {
                var treeView = targetView.Module as ModuleHardwareTree;
                if (treeView != null && treeView.Presenter != null)
                {
                    PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(new CurrentConfigurationItemChangeEventArgs
                    {
                        Type = ModuleHardwareTreeItemType.Ethernet,
                        Device = null
                    });
                }
            }
            return true;
        }

        /// <summary>
        /// The result comes directly from SetUserTask with the properties task id.
        /// </summary>
        public bool NavigateToGlobalPropertiesConfigurationTab()
        {
            return SetUserTask(PropertiesTaskId);
        }

        /// <summary>
        /// This method and NavigateToApplicationProtectionView differ only in the properties tree
        /// item they pass to NavigateToGlobalProperties.
        /// </summary>
        public bool NavigateToProjectProtectionView()
        {
            return NavigateToGlobalProperties(PropertiesTreeItemType.PropertyProjectProtectionSettings);
        }

        public bool NavigateToApplicationProtectionView()
        {
            return NavigateToGlobalProperties(PropertiesTreeItemType.PropertyApplicationProtection);
        }

        /// <summary>
        /// Selects the properties tab, then the given item of its tree. The properties task is at
        /// index 0.
        /// </summary>
        private bool NavigateToGlobalProperties(PropertiesTreeItemType type)
        {
            // Returns before the lookup when the properties task could not be selected, so
            // Tasks[0] is read only after a successful switch.
            if (!NavigateToGlobalPropertiesConfigurationTab())
            {
                return false;
            }

            var targetView = UserTaskManager.Tasks[0].AvailableViews.FirstOrDefault(v => v.Id == "propertiesTreeView");
            if (targetView != null && targetView.Module != null)
            {
                var treeView = targetView.Module as ModulePropertiesTreeView;
                if (treeView != null && treeView.Presenter != null)
                {
                    // The selection is published as an event, not set on treeView.Presenter. The
                    // presenter is only checked for existence.
                    var eventArgs = new PropertiesTreeSelectionChangeEventArgs { PropertiesTreeItemType = type };
                    PresenterHelper.Publish<PropertiesTreeSelectionChangeEvent, PropertiesTreeSelectionChangeEventArgs>(eventArgs);
                }
            }
            return true;
        }

        public void DisplayProjectAndFileDifferences(ProjectDescriptor project1, ProjectDescriptor project2)
        {
            // The first descriptor is shown under the label "Project" and the second under "File".
            CompareProjectsView.ShowComparison(project1, "Project", project2, "File");
        }

        #endregion

        #region IStartPageCommissioningView

        /// <summary>
        /// Handler called when a user click on the "Register Now" button in the StartPage of the Commissioning tab.
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="routedEventArgs">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void RegisterNowOnClick(object sender, RoutedEventArgs routedEventArgs)
        {
            // When no registration worker exists, the click has no effect and the page stays
            // enabled.
            if (_workerRegistration != null)
            {
                // The start page stays disabled while the worker runs. RegAfter re-enables it.
                startPage.IsEnabled = false;
                _workerRegistration.Start();
            }
        }

    	#endregion
        #region interface ICommonView

        /// <summary>
        /// DoWork handler of the registration worker. It runs off the UI thread, and its uint
        /// result is read by RegAfter.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static void RegWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            uint result = SoRegBrick.Fail;
            // A named mutex is shared with any process that opens the same name, so only one
            // registration runs at a time across them.
            Mutex registrationActivationMutex = new Mutex(false, "SMBRegistrationMUTEXName");
            // WaitOne blocks the worker thread, not the UI thread, until no other holder has the
            // mutex.
            registrationActivationMutex.WaitOne();
            using (SoRegBrick srb = new SoRegBrick())
            {
                if (!srb.IsInitialized)
                {
                    // If the registration component fails to initialize, the initial Fail value is
                    // reported. The mutex is released before the early return.
                    doWorkEventArgs.Result = result;
                    registrationActivationMutex.ReleaseMutex();
                    return;
                }
                // The wizard is shown only when the license state is not LicenseOk. Its return
                // value becomes the result.
                if (srb.GetLicenseState() != SoRegBrick.LicenseState.LicenseOk)
                {
                    result = srb.ShowWizard();
                }   
            }
            // Result is set on both paths, so RegAfter always finds a uint to cast.
            doWorkEventArgs.Result = result;
            registrationActivationMutex.ReleaseMutex();
            registrationActivationMutex.Dispose();
        }

        /// <summary>
        /// RunWorkerCompleted handler. It re-enables the start page, then either shows an error
        /// dialog for Fail or reports a successful activation.
        /// </summary>
        private void RegAfter(object sender, RunWorkerCompletedEventArgs runWorkEventArgs)
        {
            startPage.IsEnabled = true;

            // The unboxing cast relies on RegWork storing a uint in Result.
            if ((uint)runWorkEventArgs.Result == SoRegBrick.Fail)
            {
                MessageDialogBox.ShowDialog(LocalizationResources.titleExcRegistration,
                    LocalizationResources.msgExcRegistration,
                    String.Empty,
                    DialogIcon.Error,
                    DialogButtons.OK);
                return;
            }

            // On success, the activation service is resolved through the service locator. Its
            // BaseService is cast to the concrete registration activation service so that
            // ActivationSucceeded can be raised.
            var activationService = ServiceLocator.Current.GetInstance<IApplicationActivationService>();
            ((JaldeMex.Automation.SoMachineBasic.Registration.SeRegistrationService.SeRegistrationActivationService)activationService.BaseService).RaiseActivationSucceeded();
        }

        /// <summary>
        /// Shares its dialog with AskPassword, for the password of an imported Twido project. Returns
        /// true only when verifyPassword accepts the entered password before the dialog closes.
        /// </summary>
        public bool AskTwidoPassword(PasswordType type, Func<string, bool> verifyPassword)
        {
            // Saves the current override cursor and clears it, so the password dialog shows the
            // normal pointer. The saved cursor is put back after the dialog closes.
            Cursor tmpCursor = SECursor.OverrideCursor;
            SECursor.OverrideCursor = null;

            var unlocked = PasswordView.AskPassword(type, verifyPassword);
            SECursor.OverrideCursor = tmpCursor;

            // The result of PasswordView.AskPassword is returned unchanged.
            if (unlocked)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same flow as AskTwidoPassword, using verifyPassword to check the entered
        /// password.
        /// </summary>
        public bool AskPassword(PasswordType type, Func<string, bool> verifyPassword)
        {
            // Uses the same cursor save and restore as AskTwidoPassword around the shared dialog.
            Cursor tmpCursor = SECursor.OverrideCursor;
            SECursor.OverrideCursor = null;

            var unlocked = PasswordView.AskPassword(type, verifyPassword);
            SECursor.OverrideCursor = tmpCursor;

            if (unlocked)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks the views of the selected task in order and prompts in the first one that is a
        /// program workspace, an editor or a properties view. Only that one view is prompted, then
        /// the method returns.
        /// </summary>
        public void AskApplyChangesInTheCurrentView()
        {
            foreach (var targetView in taskSelector.TaskSelected.AvailableViews)
            {
                var programWorkspaceView = targetView.Module as ModuleProgramWorkspaceView;
                if (programWorkspaceView != null)
                {
                    programWorkspaceView.AskApplyMappingChanges();
                    return;
                }

                var editorView = targetView.Module as ModuleEditorView;
                if (editorView != null)
                {
                    editorView.AskApplyMappingChanges();
                    return;
                }

                var propertiesView = targetView.Module as ModulePropertiesView;
                if (propertiesView != null)
                {
                    propertiesView.AskApplyChanges();
                    return;
                }
            }
        }

        /// <summary>
        /// Returns true at the first view that has changes it can apply. A view with nothing to
        /// apply but something to cancel has its changes cancelled, and the loop goes on. Example:
        /// an editor with cancelable but unapplyable edits is reverted, and a later properties view
        /// with an applicable change then gives true.
        /// </summary>
        public bool CanApplyChangesInTheCurrentView()
        {
            foreach (var targetView in taskSelector.TaskSelected.AvailableViews)
            {
                var programWorkspaceView = targetView.Module as ModuleProgramWorkspaceView;
                if (programWorkspaceView != null)
                {
                    if (programWorkspaceView.Presenter.ApplyAllCommand.CanExecute(null))
                    {
                        return true;
                    }
                    if (programWorkspaceView.Presenter.CancelAllCommand.CanExecute(null))
                    {
                        // Side effect of a query: pending changes that cannot be applied are
                        // discarded here.
                        programWorkspaceView.Presenter.CancelAllCommand.Execute(null);
                    }
                }

                var editorView = targetView.Module as ModuleEditorView;
                if (editorView != null)
                {
                    if (editorView.IsConfigurationApplyable())
                    {
                        return true;
                    }
                    if (editorView.IsConfigurationCancelable())
                    {
                        editorView.CancelChanges();
                    }
                }

                var propertiesView = targetView.Module as ModulePropertiesView;
                if (propertiesView != null)
                {
                    if (propertiesView.Presenter.ApplyCommand.CanExecute(null))
                    {
                        return true;
                    }
                    if (propertiesView.Presenter.CancelCommand.CanExecute(null))
                    {
                        propertiesView.Presenter.CancelCommand.Execute(null);
                    }
                }
            }
            // Reached when no view could apply its changes. By then, every cancelable change in
            // the checked views has been cancelled.
            return false;
        }

        #endregion

        #endregion
    }
}
