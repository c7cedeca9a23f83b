/*
 * Part of the main shell window that connects WPF commands and shortcut keys to the main presenter
 * and to the window's own handlers. It also restores saved per-task view layouts and shows or
 * hides the start page. It implements the view calls the presenter makes, such as file pickers,
 * message and question boxes, the settings popup and task selection. BindingCommands reads
 * _mainPresenter throughout, so the presenter must exist before it runs. The file-name methods
 * return null when the user cancels or a choice is rejected.
 */
namespace JaldeMex.Automation.SoMachineBasic.MainApplication
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Windows;
	using System.Windows.Input;

	using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
	using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
	using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.StartPageCommissioning;
	using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
	using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
	using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
	using JaldeMex.Automation.SoMachineBasic.UI.Controls;
	using JaldeMex.Automation.SoMachineBasic.UI.Controls.AttachedProperties;
	using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
	using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor;
	using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace;
	using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.SystemSettings;
	using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
	using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;
	using JaldeMex.CustomerSoftware.IdqsFoundations.Undo;
	using JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement;
	using JaldeMex.CustomerSoftware.Pace.Shell.Controls;
	using JaldeMex.CustomerSoftware.Pace.Shell.Model;
	using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;

	using Microsoft.Practices.ServiceLocation;
	using Automation.SoMachineBasic.Common.CommonCore.Extensions;
	using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : ShellWindow, IMainView, IStartPageCommissioningView, ICommonView
	{
		/// <summary>
		/// Bind to the command the classes that use those commands
		/// </summary>
		private void BindingCommands()
		{
			// Add commands
			CommandBindings.Add(new CommandBinding(ApplicationCommands.Save, _mainPresenter.SaveExecute, _mainPresenter.SaveCanExecute));
			CommandBindings.Add(new CommandBinding(ApplicationCommands.SaveAs, _mainPresenter.SaveAsExecute, _mainPresenter.SaveAsCanExecute));
			CommandBindings.Add(new CommandBinding(SaveAsExampleCommand, _mainPresenter.SaveAsExampleExecute, _mainPresenter.SaveAsExampleCanExecute));
            CommandBindings.Add(new CommandBinding(ExportCurrentProjectAsSoCloudFileCommand, _mainPresenter.ExportCurrentProjectAsSoCloudFileExecute, _mainPresenter.ExportCurrentProjectAsSoCloudFileCanExecute));
			CommandBindings.Add(new CommandBinding(ApplicationCommands.Close, _mainPresenter.CloseExecute, _mainPresenter.CloseCanExecute));

			CommandBindings.Add(new CommandBinding(ApplicationCommands.Undo, _mainPresenter.UndoExecute, _mainPresenter.UndoCanExecute));
			CommandBindings.Add(new CommandBinding(ApplicationCommands.Redo, _mainPresenter.RedoExecute, _mainPresenter.RedoCanExecute));

			CommandBindings.Add(new CommandBinding(ApplicationCommands.New, _mainPresenter.NewExecute, _mainPresenter.NewCanExecute));
			CommandBindings.Add(new CommandBinding(ApplicationCommands.Open, _mainPresenter.OpenExecute, _mainPresenter.OpenCanExecute));

			// Settings is enabled only while ApplicationContext.IsConnected is false; both lambdas
			// ignore their sender and event arguments.
			CommandBindings.Add(new CommandBinding(SettingsCommand, (s, e) => DisplaySettings(), (s, e) => e.CanExecute = !_mainPresenter.ApplicationContext.IsConnected));

			CommandBindings.Add(new CommandBinding(ApplicationCommands.Copy, _mainPresenter.CopyExecute, _mainPresenter.CopyCanExecute));
			CommandBindings.Add(new CommandBinding(ApplicationCommands.Cut, _mainPresenter.CutExecute, _mainPresenter.CutCanExecute));
			CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, _mainPresenter.PasteExecute, _mainPresenter.PasteCanExecute));

			// Help and the three print commands go to this window's handlers, not the presenter;
			// Print, PrintBom and PrintSettings share PrintCanExecute, so they are enabled and
			// disabled together.
			CommandBindings.Add(new CommandBinding(ApplicationCommands.Help, this.StartHelpExecute, this.StartHelpCanExecute));

			CommandBindings.Add(new CommandBinding(ApplicationCommands.Print, this.PrintExecute, this.PrintCanExecute));
            CommandBindings.Add(new CommandBinding(PrintBomCommand, this.PrintBomExecute, this.PrintCanExecute));

			CommandBindings.Add(new CommandBinding(PrintSettingsCommand, this.PrintSettingsExecute, this.PrintCanExecute));

			// When launched by another application, the start page must not be opened
			if (GlobalSettings.SoMachineOneLauncherId != Guid.Empty)
			{
				// The binding is on headerBar, so it catches OpenStartPage raised in the header
				// bar; with a launcher id set, the handler only marks the command handled and the
				// start page never opens.
				headerBar.CommandBindings.Add(new CommandBinding(HeaderBarControl.OpenStartPage, DoNotOpenStartPageExecute));
			}
			else
			{
				headerBar.CommandBindings.Add(new CommandBinding(HeaderBarControl.OpenStartPage, OpenStartPageExecute));
			}

			// Add keyboard bindings
            InputBindings.Add(new KeyBinding(ApplicationCommands.Close, Key.F4, ModifierKeys.Alt));
			// Alt+F4 and Ctrl+Q both raise Close, so both go through CloseCanExecute and
			// CloseExecute.
			InputBindings.Add(new KeyBinding(ApplicationCommands.Close, Key.Q, ModifierKeys.Control));
			// The tab navigation methods are wrapped in RelayCommand so they can be used as
			// KeyBinding commands.
			InputBindings.Add(new KeyBinding(new RelayCommand(NavigateToLeftTab), Key.Left, ModifierKeys.Alt));
			InputBindings.Add(new KeyBinding(new RelayCommand(NavigateToRightTab), Key.Right, ModifierKeys.Alt));

			// The presenter's command objects are read once, here; Ctrl+G through Ctrl+M drive
			// connect, disconnect, download, upload, stop and run.
			InputBindings.Add(new KeyBinding(_mainPresenter.CallConnectAndCompileCommand, Key.G, ModifierKeys.Control));
			InputBindings.Add(new KeyBinding(_mainPresenter.CallDisconnectCommand, Key.H, ModifierKeys.Control));
			InputBindings.Add(new KeyBinding(_mainPresenter.CallDownloadCommand, Key.J, ModifierKeys.Control));
			InputBindings.Add(new KeyBinding(_mainPresenter.CallUploadCommand, Key.K, ModifierKeys.Control));
			InputBindings.Add(new KeyBinding(_mainPresenter.CallStopCommand, Key.L, ModifierKeys.Control));
			InputBindings.Add(new KeyBinding(_mainPresenter.CallRunCommand, Key.M, ModifierKeys.Control));

			// Ctrl+W and Ctrl+B stop and run the simulator.
			InputBindings.Add(new KeyBinding(_mainPresenter.CallStopSimulatorCommand, Key.W, ModifierKeys.Control));
			InputBindings.Add(new KeyBinding(_mainPresenter.CallRunSimulatorCommand, Key.B, ModifierKeys.Control));

			InputBindings.Add(new KeyBinding(new RelayCommand(SearchExecute), Key.F, ModifierKeys.Control));

			BindHelp();

			// Each call adds every binding and this handler again, so this method is meant to run
			// once per window.
			this.KeyUp += (s, e) =>
			{
				// Keys typed into a TextBox stay with it, so editing text does not also trigger
				// workspace key commands.
				if (e.OriginalSource is System.Windows.Controls.TextBox)
				{
					return;
				}

				// While the start page covers the tasks, key presses are not forwarded.
				if (!IsStartPageShown)
				{
					// Forward the key to the views of the current task
					IUserTask iUserTask = this.UserTaskManager.Tasks.FirstOrDefault(t => t.Id == _mainPresenter.CurrentTabItem);
					if (iUserTask != null)
					{
						foreach (var view in iUserTask.AvailableViews)
						{
							var containerView = view.Module as ModuleProgramWorkspaceView;
							if (containerView != null)
							{
								// Ignore keys when no input source is active
								if (Keyboard.PrimaryDevice.ActiveSource == null)
								{
									// This return ends the whole handler, so no later view gets
									// the key, editor views included; the editor branch below uses
									// continue and skips only that view.
									return;
								}

								// A workspace gets keys when offline, or when connected and
								// editing the program is allowed.
								if (!_mainPresenter.ApplicationContext.IsConnected || _mainPresenter.ApplicationContext.CanEditProgram)
								{
									if (containerView.Presenter != null)
									{
										containerView.Presenter.ExternKeyCommand(e);
									}
								}
							}

							// Each view is checked for both module types independently, so one
							// pass can feed both workspace and editor views.
							var containerViewEditor = view.Module as ModuleEditorView;
							if (containerViewEditor != null)
							{
								// Ignore keys when no input source is active
								if (Keyboard.PrimaryDevice.ActiveSource == null)
								{
									continue;
								}

								containerViewEditor.PropagateExternalKey(e);
							}
						}
					}
				}
			};
		}

		/// <summary>
		/// When we are launched by a script, we must not open the start page
		/// </summary>
		private void DoNotOpenStartPageExecute(object sender, ExecutedRoutedEventArgs e)
		{
			// Marking the command handled stops it from bubbling further, so no other
			// OpenStartPage handler runs.
			e.Handled = true;
		}

		private void OpenStartPageExecute(object sender, ExecutedRoutedEventArgs e)
		{
			// The sample list is rebuilt each time before the page is shown, and CanClose is set
			// for a start page opened this way.
			_mainPresenter.CreateSampleProjectsList();
            startPage.CanClose = true;
			ShowStartPage();
		}

		/// <summary>
		/// Load layout for each task
		/// </summary>
		private void LoadViewLayout()
		{
			// With no saved layout entry, every task keeps its default layout.
			if (_repository.ContainsKey(ViewLayoutFileName))
			{
				// Retrieve layout for each task
				IDictionary<string, ViewLayout> allLayouts = _repository.Retrieve<IDictionary<string, ViewLayout>>(ViewLayoutFileName);

				if (allLayouts != null)
				{
					foreach (KeyValuePair<string, ViewLayout> item in allLayouts)
					{

						string taskId = item.Key;
						var viewLayout = item.Value;
						// Saved entries whose task id is no longer registered are skipped.
						var task = this.UserTaskManager.GetTask(taskId);
						if (task != null)
						{
							// set layout for each view
							foreach (var view in task.AvailableViews)
							{
								// A view recorded as Restoring is brought back Docked, so a saved
								// layout cannot leave a view unreachable. Position and size are
								// still taken from the saved layout.
								ItemState itemState = viewLayout.GetState(view);
								if (itemState == ItemState.Restoring)
								{
									itemState = ItemState.Docked;
								}

								// State, position and size are applied for every available view of
								// the task, whether or not the saved layout lists it.
								task.Layout.SetState(view, itemState);
								task.Layout.SetPosition(view, viewLayout.GetPosition(view));
								task.Layout.SetSize(view, viewLayout.GetSize(view));
							}
						}
					}
				}
			}
		}

		#region Start Page

        public void ShowStartPage()
        {
            // Showing the start page empties the undo stack, so undo cannot reach back into the
            // project being left.
            ServiceLocator.Current.GetInstance<IUndoManager>().ClearStack();
            
            _logger.LogInfo("Show start page");
			startPage.Visibility = System.Windows.Visibility.Visible;
		}

		public void HideStartPage()
		{
			_logger.LogInfo("Hide start page");
			startPage.Visibility = System.Windows.Visibility.Collapsed;
			// Only hiding re-enables the shell controls; ShowStartPage does not change them.
			EnableShellWindowControls();
		}

		public Boolean IsStartPageShown
		{
			get
			{
				// Only Visible counts as shown; Hidden and Collapsed both return false.
				return startPage.Visibility == System.Windows.Visibility.Visible;
			}
		}
		#endregion Start Page

		#region IMainView Members

		public string GetOpenProjectFileFullName()
		{
			// The first filter entry accepts all five project extensions at once, and each
			// following entry accepts one; FileTypeSeparator joins each label to its pattern.
			System.Windows.Forms.OpenFileDialog FileDialog = new System.Windows.Forms.OpenFileDialog()
			{
				CheckFileExists = true,
				CheckPathExists = true,
				Multiselect = false,
				Filter = LocalizationResources.AllTypes + FileTypeSeparator + "*.smbp;*.smbe;*.twd;*.xpr;*.xar" + "|" +
							LocalizationResources.FilterProject + FileTypeSeparator + "*.smbp" + "|" +
							LocalizationResources.FilterSampleProject + FileTypeSeparator + "*.smbe" + "|" +
							LocalizationResources.TwidoFilterOldProject + FileTypeSeparator + "*.xpr" + "|" +
							LocalizationResources.TwidoXarFilterOldProject + FileTypeSeparator + "*.xar" + "|" +
							LocalizationResources.TwidoSoftFilterOldProject + FileTypeSeparator + "*.twd"
			};

			var result = FileDialog.ShowDialog();
			// Focus is returned to the main window after each modal dialog closes.
			this.Focus();

			if (result == System.Windows.Forms.DialogResult.OK)
			{
				return (FileDialog.FileName);
			}
			else
			{
				return null;
			}
		}

		public string GetNewProjectFullName()
		{
			// The dialog suggests the current project's name; the filter offers only .smbp.
			System.Windows.Forms.SaveFileDialog FileDialog = new System.Windows.Forms.SaveFileDialog()
			{
				CheckFileExists = false,
				CheckPathExists = true,
				FileName = _mainPresenter.CurrentProject.Name,
				Filter = LocalizationResources.FilterProject + FileTypeSeparator + "*.smbp"
			};

			var result = FileDialog.ShowDialog();
			this.Focus();

			if (result == System.Windows.Forms.DialogResult.OK)
			{
				if (!string.IsNullOrEmpty(FileDialog.FileName))
				{
					FileInfo currentDestDir = new FileInfo(FileDialog.FileName);
					if (currentDestDir != null && currentDestDir.Directory != null)
					{
						DirectoryInfo defaultSampleDestDir = currentDestDir.Directory;
						if (defaultSampleDestDir != null)
						{
							FileInfo[] defaultSampleFiles = defaultSampleDestDir.GetFiles();
							// A typed name matching an existing .smbe file in the chosen folder is
							// refused. For example, "Demo.smbe" where Demo.smbe already exists
							// shows an error and returns null. The extension and path comparisons
							// are case-sensitive.
							if (defaultSampleFiles.Any(file => file.Extension == ".smbe" && file.FullName == FileDialog.FileName))
							{
								Display(LocalizationResources.dlgCanNotOverwriteAnExampleProject, Business.Resources.LocalizationResources.Error, InformationLevel.Error);
								return null;
							}
						}

						return (FileDialog.FileName);
					}
				}
			}

			return null;
		}

		public string GetNewExampleFullName()
		{
			// The dialog opens in the user templates folder and offers only .smbe.
			System.Windows.Forms.SaveFileDialog FileDialog = new System.Windows.Forms.SaveFileDialog()
			{
				CheckFileExists = false,
				CheckPathExists = true,
				FileName = _mainPresenter.CurrentProject.Name,
				Filter = LocalizationResources.FilterSampleProject + FileTypeSeparator + "*.smbe",
				InitialDirectory = ApplicationPathHelper.GetUserTemplatesPath(),
			};

			var result = FileDialog.ShowDialog();
			this.Focus();

			if (result == System.Windows.Forms.DialogResult.OK)
			{
				if (!string.IsNullOrEmpty(FileDialog.FileName))
				{
					FileInfo currentDestDir = new FileInfo(FileDialog.FileName);
					if (currentDestDir != null && currentDestDir.Directory != null)
					{
						DirectoryInfo defaultSampleDestDir = currentDestDir.Directory;
						FileInfo[] defaultSampleFiles = defaultSampleDestDir.GetFiles();
						// The same rule applies here: an existing .smbe file cannot be
						// overwritten, so an example can only be saved under a new name.
						if (defaultSampleFiles.Any(file => file.Extension == ".smbe" && file.FullName == FileDialog.FileName))
						{
							Display(LocalizationResources.dlgCanNotOverwriteAnExampleProject, Business.Resources.LocalizationResources.Error, InformationLevel.Error);
							return null;
						}

						return (FileDialog.FileName);
					}
				}
			}

			return null;
		}

		public string GetSoCloudFileFullName()
		{
			// The project name is turned into a suggested file name. For example, "Line.A.smbp"
			// loses ".smbp" to give "Line.A", then loses every dot to give "LineA", so the dialog
			// suggests "SoCloudBinary_LineA". Replace removes every occurrence, not just a
			// trailing one.
			string currentProjectName = _mainPresenter.CurrentProject.Name;
			if (String.IsNullOrEmpty(currentProjectName))
			{
				currentProjectName = string.Empty;
			}
			else
			{
				currentProjectName = currentProjectName.Replace(".smbp", "");
				currentProjectName = currentProjectName.Replace(".", "");
			}

			// No filter is set, so any extension can be chosen, and no existing file is refused.
			System.Windows.Forms.SaveFileDialog FileDialog = new System.Windows.Forms.SaveFileDialog()
			{
				CheckFileExists = false,
				CheckPathExists = true,
				FileName = "SoCloudBinary_" + currentProjectName,
			};

			var result = FileDialog.ShowDialog();
			this.Focus();

			if (result == System.Windows.Forms.DialogResult.OK)
			{
				if (!string.IsNullOrEmpty(FileDialog.FileName))
				{
					FileInfo currentDestDir = new FileInfo(FileDialog.FileName);
					if (currentDestDir != null && currentDestDir.Directory != null)
					{
						return (FileDialog.FileName);
					}
				}
			}

			return null;
		}

		public void ExitApplication(bool closeByExternalApplication = false)
		{
			// The launcher id only adds a log entry; the application shuts down in either case.
			if (GlobalSettings.SoMachineOneLauncherId != Guid.Empty)
			{
				_logger.LogInfo("Close application launched by {0}", GlobalSettings.SoMachineOneLauncherId);
			}

			Application.Current.Shutdown();
		}

		/// <summary>
		/// Displays the product settings.
		/// </summary>
		public void DisplaySettings()
		{
			// The settings popup is fixed at 800 by 580, cannot be resized and is centered over
			// the main window.
			var popupWindow = new PopupWindows()
			{
				Owner = Application.Current.MainWindow,
				WindowStyle = WindowStyle.None,
				Height = 580,
				Width = 800,
				ResizeMode = System.Windows.ResizeMode.NoResize,
				WindowStartupLocation = WindowStartupLocation.CenterOwner,
				Title = LocalizationResources.labelSystemSettings
			};

			popupWindow.PopupContent = new SystemSettingsView(popupWindow);
			// F1 in the popup opens help at the SystemSettings section, and TreeViewItem is
			// registered with TreeViewTarget for help lookup from tree items.
			HelpSubscriptionHelper.SubscribeF1ToHelp(popupWindow);
			HelpProperty.SetSectionId(popupWindow, "SystemSettings");
			HelpSubscriptionHelper.RegisterType(typeof(System.Windows.Controls.TreeViewItem), TreeViewTarget);

			// ShowDialog blocks until the popup closes; only then is focus set.
			popupWindow.ShowDialog();
			popupWindow.Focus();
		}

		public void Display(string message, string title, InformationLevel level)
		{
			DialogIcon icon;
			// Warning gets the warning icon, Error and Task both get the error icon, and any other
			// level gets no icon.
			switch (level)
			{
				case InformationLevel.Warning:
					icon = DialogIcon.Warning;
					break;
				case InformationLevel.Error:
				case InformationLevel.Task:
					icon = DialogIcon.Error;
					break;
				default:
					icon = DialogIcon.None;
					break;
			}

			MessageDialogBox.ShowDialog(title, message, string.Empty, icon, DialogButtons.OK);
			this.Focus();
		}

		public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
		{
			// Yes/No buttons are used only when possibleResponses is exactly Yes|No; any other
			// set, such as Yes alone or Yes|No|Cancel, shows OK/Cancel.
			DialogButtonResult answer = MessageDialogBox.ShowDialog(title, message, string.Empty, DialogIcon.Question, possibleResponses == (QuestionResponses.Yes | QuestionResponses.No) ? DialogButtons.YESNO : DialogButtons.OKCANCEL);
			this.Focus();

			// Yes and No map directly, and Cancel maps to Cancel; any other result is reported as
			// Ok.
			if (answer == DialogButtonResult.ButtonYes)
			{
				return QuestionResponses.Yes;
			}
			if (answer == DialogButtonResult.ButtonNo)
			{
				return QuestionResponses.No;
			}
			// Cancel comes back as Cancel, OK as Ok.
			if (answer == DialogButtonResult.Cancel)
			{
				return QuestionResponses.Cancel;
			}
			return QuestionResponses.Ok;
		}

		public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
		{
			// The report window is owned by the application's main window.
			ReportMessageHelper.ShowReportMessages(messages, Application.Current.MainWindow, reportName, allowSave);
		}

		public string GetCurrentUserTask()
		{
			// Returns the Id of the task currently selected in taskSelector.
			return taskSelector.TaskSelected.Id;
		}

		public bool SetUserTask(String userTaskId)
		{
			// For an unknown id the selection stays unchanged and false is returned.
			if (this.UserTaskManager.ContainsTask(userTaskId))
			{
				taskSelector.SelectTask(this.UserTaskManager.GetTask(userTaskId));
			}
			return this.UserTaskManager.ContainsTask(userTaskId);
		}

		public bool NavigateToHardwareConfigurationTab()
		{
			// The hardware configuration tab is taken to be the second task in the list. With
			// fewer than two tasks, nothing is selected and false is returned.
			if (this.UserTaskManager.Tasks.Count > 1)
			{
				taskSelector.SelectTask(this.UserTaskManager.Tasks[1]);
			}
			return this.UserTaskManager.Tasks.Count > 1;
		}
		#endregion IMainView Members
	}
}
