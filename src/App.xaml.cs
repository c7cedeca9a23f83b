/*
 * Starts the WPF application and checks the digital signatures of the modules it loads. OnStartup
 * logs the version and settings, reads the command line into GlobalSettings, sets the culture and
 * shows a splash screen. It then runs service initialization on one BackgroundWorker, creates the
 * shell window, and uses a second worker to finish the splash progress. The completion step shows
 * the main window, verifies loaded modules, shows popups according to DllVerifierLevel, and starts
 * a one-second timer that keeps re-verifying. The event handler, the timer and the startup code
 * share additionalNativeFilesToCheck, BadAssemblies and _rememberChoiceDll. On exit the timer, the
 * signature service and two located services are disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.BrandIdentity.AboutBox;
using JaldeMex.BrandIdentity.Windows;
using JaldeMex.Platform.DigitalSignatures;
using JaldeMex.Platform.DigitalSignatures.Common;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using SplashScreen = JaldeMex.BrandIdentity.Windows.SplashScreen;

namespace JaldeMex.Automation.SoMachineBasic.MainApplication
{
	public partial class App : Application, IDisposable
	{
		/// <summary>
		/// Used for the command-line and UI language log entries.
		/// </summary>
		private readonly ILogger _logger = LoggerManager.Get("Application");

		/// <summary>
		/// Filled only by the InvalidVerificationResult handler; read after startup verification to
		/// choose which popups to show.
		/// </summary>
		private List<IVerificationResult> _badAssemblies = new List<IVerificationResult>();

		/// <summary>
		/// Held around each runtime popup raised from the verification event, so popups are not
		/// shown concurrently from that path.
		/// </summary>
		private Mutex _popupMut = new Mutex();

		/// <summary>
		/// Shown from OnStartup until the end worker completes, then closed in its completion
		/// handler.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Redmine #33035")]
		private SplashScreen _splashScreenViewModel;

		/// <summary>
		/// Makes Dispose(bool) release the signature service and the located services only once.
		/// </summary>
		private bool _disposed;

		/// <summary>
		/// Used both as the Windows event log source and in the client environment info given to
		/// the signature service.
		/// </summary>
		public static readonly string DigitalSignatureLogSourceName = "JaldeMex SoMachineBasic";

		private BackgroundWorker _worker;

		/// <summary>
		/// Created only at the end of startup verification; stays null if the application exits
		/// earlier.
		/// </summary>
		private Timer _cppDllCheckTimer;

		/// <summary>
		/// Holds bare module file names, not full paths, from the application directory;
		/// VerifyNativeModules filters on it, and it is also the lock object for timer passes.
		/// </summary>
		private readonly List<string> additionalNativeFilesToCheck = new List<string>();

		private DigitalSignatureService _digitalSignatureService;

		/// <summary>
		/// Taken from the warning popup's result; once true, runtime popups stop and the startup
		/// warning loop breaks.
		/// </summary>
		private bool _rememberChoiceDll;

		/// <summary>
		/// False during startup verification, so invalid results there are only collected and
		/// reported together; set true afterwards.
		/// </summary>
		private bool _showRuntimeCppPopup;

		public App()
		{
			// Set before any other startup work so that later code reading GlobalSettings sees the
			// base directory.
			GlobalSettings.MainApplicationDirectory = AppDomain.CurrentDomain.BaseDirectory;
			// Default initialization run on the worker thread; the public property can replace it
			// before startup.
			this.TodoOnInitializeApplicationServices = MainApplication.Main.ApplicationServices.Register;
		}

		/// Event subscriber to warn the user about an invalid signature during runtime
		private void DigitalSignatureService_InvalidVerificationResult(object sender, VerificationResultUpdateEventArgs e)
		{
			// Added even at level Silent, so the startup summary and IsUntrustedDll reflect every
			// invalid result.
			this.BadAssemblies.Add(e.VerificationResult);
			SoMachineBasicContext.Instance.IsUntrustedDll = true;
			// A popup is raised here only after the startup summary, while the user has not chosen
			// to remember, and when the level is not Silent.
			if (this._showRuntimeCppPopup && !this._rememberChoiceDll && UserSettings.Instance.DllVerifierLevel != "Silent")
			{
                this._popupMut.WaitOne();
                // The event can arrive on the timer's thread pool thread, so the popup is run on
                // the main thread.
                AsyncHelper.ExecuteActionInMainThread(delegate
                {
                    // Level "Error" shows an error popup, which ends the process; any other
                    // non-silent level shows a warning.
                    this.ShowPopup(((UserSettings.Instance.DllVerifierLevel == "Error") ? DeviceMessageLevel.Error : DeviceMessageLevel.Warning), JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.labelDllNotTrusted, e.VerificationResult.FileInfo.Name);
                }, true, 0);
                this._popupMut.ReleaseMutex();
            }
		}

		/// <summary>
		/// Wraps msg in a single ReportMessage. An error popup is followed by process exit. A
		/// warning popup stores the second item of the returned tuple in _rememberChoiceDll, which
		/// both startup and runtime code check.
		/// </summary>
		private void ShowPopup(DeviceMessageLevel level, string title, string msg)
		{
			ReportMessage[] messageList = new ReportMessage[]
			{
				new ReportMessage(level, msg, 42, false)
			};
			bool item;
			if (level == DeviceMessageLevel.Error)
			{
				ReportMessageHelper.ShowReportMessagesWithConfirmationAndRemember(messageList, Application.Current.MainWindow, title, false, false, true, false, true);
				// The process ends with exit code 0 once the dialog closes, so no caller continues
				// past an error popup.
				Environment.Exit(0);
				return;
			}
            item = ReportMessageHelper.ShowReportMessagesWithConfirmationAndRemember(messageList, Application.Current.MainWindow, title, false, true, true, true, true).Item2;
			this._rememberChoiceDll = item;
		}

		/// <summary>
		/// Needs Configuration\res.certs.xml under the base directory. If it is absent, the path is
		/// written to the event log and an error popup ends the process.
		/// </summary>
		private void VerifyDllCheckerConfiguration()
		{
			string[] array = new string[]
			{
				Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "res.certs.xml")
			};
			if (!File.Exists(array[0]))
			{
				string str = array[0];
				EventLog.WriteEntry(DigitalSignatureLogSourceName, str, EventLogEntryType.Error);
				this.ShowPopup(DeviceMessageLevel.Error, JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.FileNotFound, str);
			}
		}

		/// Stages all the additional dependencies in the configuration file (res.certs.xml) for verification and initiates the process
		private void VerifyDependenciesSignatures()
		{
            var environmentalInfo = new ClientEnvironmentInfo("JaldeMex.SoMachineBasic", new Version(1, 2), true, new Version(1, 0, 0), App.DigitalSignatureLogSourceName, () => "log_dll_verifier.txt");
			SignatureVerificationWarningLevel warningLevel;
			// Maps the setting to the service's warning level; any value other than the three
			// known strings, including null, becomes Error.
			switch (UserSettings.Instance.DllVerifierLevel)
			{
			case "Silent":
				warningLevel = SignatureVerificationWarningLevel.Silent;
				break;
			case "Advisory":
				warningLevel = SignatureVerificationWarningLevel.Advisory;
				break;
			case "Error":
				warningLevel = SignatureVerificationWarningLevel.Error;
				break;
			default:
				warningLevel = SignatureVerificationWarningLevel.Error;
				break;
			}
			string publicKey = null;
			try
			{
				// If reading Configuration\PublicKey.xml fails for any reason, the embedded key
				// below is used instead.
				publicKey = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "PublicKey.xml"));
			}
			catch (Exception)
			{
				LoggerManager.Get("DllChecker").LogError("Public key not found", new object[0]);
				publicKey = "<RSAKeyValue><Modulus>7dX2814Rm4kaP46g4D/gITkw1Np2Iqc9swFZmtfZ5Vm0qtlfA7LgaSDflaHmeqGo74IvDTd8mLvlhmrQuu5JToxt95zTbF7GHPkiVy6z1LTu4IzaZfP7niuWWs071I1kjFhhAmlh49znj3IGP2rtMzfPJvr/q8SrLWQRDzF0wOjsw94F9RAvSfnQcqzIeDmF/2rLb+935Zd/P4athTH2m8dyTrFZF+XDt/Zb+ZXUHIxzDvzxVTYEib64GjIQMN9OqzvCI1mz/fR5vTUw9WJeSOOYwNMVFpZuhKbObM/9wfzGaJ5+cma7kYH6Syzoh4LNWIlMeuW3miushlbRFtOn1CLMpSw6igNVoMnWhJFzuTdEESnjkUSmbkoSAP5wFvqf9nVEk0gqsc6Sbn5FNNjgENxxCXiwF98fFpdITnoHXYzWsL/heC/62GTcoNkXBqfQgmFYMYQELsMiAUZDBlD2bdK6oC3ZQp4CaGVeHGgsJ1X2EKQ9Qgwtd6fGLykVCqvxtS7lLSUnSyLKc7tMlZfDk+lheAL8j3SVFauUN8DP4drMCBw55J5oPjRRxudObCviadlNGqBfzmnrx7o9A8YN6KC6EiyJWcbfpZB4N6O4jh56AeRH3fkjGXWPkxAbvwRuEACUClrjNfE4argZMqBDrMw9rSnmiUqvj1bqEq5f0LE=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
			}
			try
			{
				// Parsed only to check that the XML is a valid RSA key. The provider itself is not
				// kept: it is disposed at once.
				using (RSACryptoServiceProvider rsacryptoServiceProvider = new RSACryptoServiceProvider())
				{
					rsacryptoServiceProvider.FromXmlString(publicKey);
				}
			}
			catch (Exception)
			{
				LoggerManager.Get("DllChecker").LogError("Public key is corrupted", new object[0]);
				// Text that was read but does not parse as RSA key XML is replaced by the same
				// embedded key used when reading fails.
				publicKey = "<RSAKeyValue><Modulus>7dX2814Rm4kaP46g4D/gITkw1Np2Iqc9swFZmtfZ5Vm0qtlfA7LgaSDflaHmeqGo74IvDTd8mLvlhmrQuu5JToxt95zTbF7GHPkiVy6z1LTu4IzaZfP7niuWWs071I1kjFhhAmlh49znj3IGP2rtMzfPJvr/q8SrLWQRDzF0wOjsw94F9RAvSfnQcqzIeDmF/2rLb+935Zd/P4athTH2m8dyTrFZF+XDt/Zb+ZXUHIxzDvzxVTYEib64GjIQMN9OqzvCI1mz/fR5vTUw9WJeSOOYwNMVFpZuhKbObM/9wfzGaJ5+cma7kYH6Syzoh4LNWIlMeuW3miushlbRFtOn1CLMpSw6igNVoMnWhJFzuTdEESnjkUSmbkoSAP5wFvqf9nVEk0gqsc6Sbn5FNNjgENxxCXiwF98fFpdITnoHXYzWsL/heC/62GTcoNkXBqfQgmFYMYQELsMiAUZDBlD2bdK6oC3ZQp4CaGVeHGgsJ1X2EKQ9Qgwtd6fGLykVCqvxtS7lLSUnSyLKc7tMlZfDk+lheAL8j3SVFauUN8DP4drMCBw55J5oPjRRxudObCviadlNGqBfzmnrx7o9A8YN6KC6EiyJWcbfpZB4N6O4jh56AeRH3fkjGXWPkxAbvwRuEACUClrjNfE4argZMqBDrMw9rSnmiUqvj1bqEq5f0LE=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
			}
			string platformPublicKey = "<RSAKeyValue><Modulus>v1ghofNRg5tM4XQGvYB9A+qsLTXolXXZhum/tdz/Xx0LcwWfK8vh3TQ56cpm3ChUPhh11wSnGAbZCw8kN2eh8DPmmnKBBz7WabDiEwQDKLTVPlhde5E80DY6//5t0RNrddxber1RO7w1QnqvR6TQYt7uRj2sXeBOgekO1SMc26/NkNssDkBRvzVPx3KJ4bzXAbbCdnBEbp0kI2Leh3yRewhHgi/lgvMWRtgWRnaXrnf6hn+AAUX5RpCV11STqkY4ocBVjqSS11rfmv/e7W+Zjp9uzBR6J0+Z4Bg1DX5mVhdoAXI2pd5gTAWcuFcOmPWHT14INmjhbY4Dd3x7OMibBq1Fb1UdkxNQK28BkF4ztUJrQzG0FI34O37xdd7e09WTdLRlvtb4Ct2T8WuF0fWOkdxI7NDJZ/8iJnJ+KKeQ/e7yEOQkhZalcQW+2CFvWU2AdJMpDA52fhCxnWAgmXTbWxXHeSUrz/3m9OpqmKPzm4S3wPlbnzvGZDAw+tKhYrU/gF8zvu0Tpxx2UFykZzNvX5RihhWH/5QSxaPQz6HecYpWdNSgDHDB825buKA2tYCf3eeidCyRr6yTpYLKzY/Yf3xJ97GduBwn7bFZ4YNzURzaNDZ/hgG1TcwqxEhJ7cW0w/mNjBK9+sqQUjSQFNTfsQYuPB0PP/AOxdN/ri7Wk2U=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
            // The service receives two keys, the application key and the platform key, plus the
            // same res.certs.xml path that VerifyDllCheckerConfiguration checked.
            this._digitalSignatureService = new DigitalSignatureService(new string[] { publicKey, platformPublicKey }, new string[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "res.certs.xml") }, environmentalInfo, new DigitalSignatureConfiguration
            {
                WarningLevel = warningLevel,
                ConsiderShellExtensionKeys = true,
                Logger = new LoggerWrapper()
            });
			// Further allowed public keys come from a resource embedded in this assembly.
			using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("JaldeMex.Automation.SoMachineBasic.MainApplication.res.certs.core.xml"))
			{
				this._digitalSignatureService.LoadAllowedPublicKeysFromStream(stream);
			}
			// Subscribed before any verification call below, so every invalid result from them
			// reaches BadAssemblies.
			this._digitalSignatureService.InvalidVerificationResult += this.DigitalSignatureService_InvalidVerificationResult;
			// The list must be filled first, because the predicate passed to VerifyNativeModules
			// matches against it.
			this.PollLoadedAssemblies();
			// Only the file name is compared, ignoring case: C:\App\Foo.DLL matches a list entry
			// "foo.dll".
			this._digitalSignatureService.VerifyNativeModules((string filename) => this.additionalNativeFilesToCheck.Contains(Path.GetFileName(filename), StringComparer.InvariantCultureIgnoreCase));
			this._digitalSignatureService.FinalizePendingVerifications();
		}

		/// Collects the modules loaded from the application directory so that their signatures get verified.
		private void PollLoadedAssemblies()
		{
			// Keeps modules whose full path starts with the base directory, which is a
			// case-sensitive prefix test. It adds their names once each, also case-sensitively,
			// and never removes entries, so the list only grows.
			foreach (ProcessModule processModule in Process.GetCurrentProcess().Modules)
			{
				if (processModule.FileName.StartsWith(AppDomain.CurrentDomain.BaseDirectory))
				{
					string moduleName = processModule.ModuleName;
					bool flag = false;
					foreach (string strA in this.additionalNativeFilesToCheck)
					{
						if (string.Equals(strA, moduleName))
						{
							flag = true;
							break;
						}
					}
					if (!flag)
					{
						this.additionalNativeFilesToCheck.Add(moduleName);
					}
				}
			}
		}

		/// <summary>
		/// Timer callback on a thread pool thread, once per second. New invalid results raise the
		/// event, which now shows runtime popups.
		/// </summary>
		private void UpdateCppDllCheck(object state)
		{
			// One pass at a time: a tick that comes while the previous pass still runs, e.g. behind
			// a popup, is skipped.
			if (!Monitor.TryEnter(this.additionalNativeFilesToCheck))
			{
				return;
			}
			try
			{
				this.PollLoadedAssemblies();
				this._digitalSignatureService.VerifyNativeModules((string filename) => this.additionalNativeFilesToCheck.Contains(Path.GetFileName(filename), StringComparer.InvariantCultureIgnoreCase));
			}
			finally
			{
				Monitor.Exit(this.additionalNativeFilesToCheck);
			}
		}

		/// Initializes some elements of the application
		protected override void OnStartup(StartupEventArgs e)
		{
			base.OnStartup(e);
			// Looks up the resource keyed by each public, non-abstract Control type before any
			// window is built; the lookup results are discarded.
			this.HackUserControlStyleInit();
			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(executingAssembly.Location);
			string fileVersion = versionInfo.FileVersion;
			this.LogWarn("******************************************** File version: {0} ***********************************************", new object[]
			{
				fileVersion
			});
			// Logs every appSettings entry except keys whose lowercase form contains "password",
			// so "DbPassword" is skipped.
			foreach (string key in ConfigurationManager.AppSettings.AllKeys)
			{
				if (!key.ToLower().Contains("password"))
				{
					this.LogWarn("******************************************** {0}={1} ", new object[]
					{
						key,
						ConfigurationManager.AppSettings[key]
					});
				}
			}
			this.LogWarn("**************************************************************************************************************", new object[]
				{
					fileVersion
				});
			// Arguments are handled before the culture lookup, so a /uilanguage= value that
			// SetUiLanguage matches takes precedence over the preferred language.
			this.TreatArguments(e.Args);
			CultureInfo cultureInfo = SoMachineBasicContext.Instance.ApplicationContext.ApplicationCulture;
			if (cultureInfo == null)
			{
				cultureInfo = LanguageHelper.RetrievePreferedLanguage();
				SoMachineBasicContext.Instance.ApplicationContext.ApplicationCulture = cultureInfo;
				SoMachineBasicContext.Instance.ApplicationContext.ApplicationUiCulture = cultureInfo;
			}
			Thread.CurrentThread.CurrentUICulture = cultureInfo;
			Thread.CurrentThread.CurrentCulture = cultureInfo;
			// Overriding metadata for FrameworkElement is allowed only once per type, so this runs
			// once per process.
			FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
			// A class handler for every TreeViewItem selects the item on right mouse down, before
			// any context menu opens.
			EventManager.RegisterClassHandler(typeof(TreeViewItem), UIElement.PreviewMouseRightButtonDownEvent, new RoutedEventHandler(OnTreeViewItemPreviewMouseRightButtonDown));
			ProgressInfo progressInfo = new ProgressInfo();
			progressInfo.UpdateProgress(0.0, "init");
			ISoftwareInfo softwareInfo = SoftwareInfoHelper.Get();
			softwareInfo.ProductImageUri = new Uri("pack://application:,,,/JaldeMex.SoMachineBasic.MainApplication;component/Images/ProductImage.jpg");
			this._splashScreenViewModel = new SplashScreen(softwareInfo, progressInfo);
			this._splashScreenViewModel.IsInEcoStruxureMode = true;
			this._splashScreenViewModel.Screen.Topmost = false;
			this._splashScreenViewModel.Show();
			this._splashScreenViewModel.ProgressInfo.UpdateProgress(0.0, "Starting");
			BackgroundWorker _workerEnd = new BackgroundWorker();
			_workerEnd.DoWork += delegate(object s4, DoWorkEventArgs e4)
			{
				this._splashScreenViewModel.ProgressInfo.UpdateProgress(100.0, "Ready");
				// Loops on the worker thread until ValueCompleted equals exactly 100, so the
				// completion handler runs only after the splash reports full progress.
				do
				{
					// Do nothing
				}
				while (this._splashScreenViewModel.ProgressInfo.ValueCompleted != 100.0);
			};
			// Runs on the UI thread: the splash closes and the main window shows before
			// verification starts. _showRuntimeCppPopup is still false here, so results are only
			// collected.
			_workerEnd.RunWorkerCompleted += delegate(object s5, RunWorkerCompletedEventArgs e5)
			{
				this._splashScreenViewModel.Close(true);
				Application.Current.MainWindow.Show();
				Application.Current.MainWindow.Focus();
				(s5 as BackgroundWorker).Dispose();
				this.VerifyDllCheckerConfiguration();
				this.VerifyDependenciesSignatures();
				string dllVerifierLevel = UserSettings.Instance.DllVerifierLevel;
				// Invalid core system files get an error popup at every level, Silent included;
				// names appear one per line, and the popup ends the process.
				IEnumerable<IVerificationResult> coreFileBadAssemblies = from assemblies in this.BadAssemblies
				where assemblies.CoreSystemFile
				select assemblies;
				if (coreFileBadAssemblies.Count<IVerificationResult>() > 0)
				{
					StringBuilder stringBuilder = new StringBuilder("");
					foreach (IVerificationResult verificationResult in coreFileBadAssemblies)
					{
						stringBuilder.Append(verificationResult.FileInfo.Name);
						stringBuilder.AppendLine();
					}
					this.ShowPopup(DeviceMessageLevel.Error, JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.labelDllNotTrusted, stringBuilder.ToString());
				}
				// At level Error, one popup lists all bad files and ends the process. At any other
				// non-silent level, such as Advisory, one warning is shown per file until the user
				// chooses to remember.
				if (this.BadAssemblies.Count > 0 && dllVerifierLevel != "Silent")
				{
					if (dllVerifierLevel == "Error")
					{
						StringBuilder stringBuilder2 = new StringBuilder("");
						foreach (IVerificationResult verificationResult2 in this.BadAssemblies)
						{
							stringBuilder2.Append(verificationResult2.FileInfo.Name);
							stringBuilder2.AppendLine();
						}
						this.ShowPopup(DeviceMessageLevel.Error, JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.labelDllNotTrusted, stringBuilder2.ToString());
					}
					else
					{
						foreach (IVerificationResult verificationResult3 in this.BadAssemblies)
						{
							this.ShowPopup(DeviceMessageLevel.Warning, JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.labelDllNotTrusted, verificationResult3.FileInfo.Name);
							if (this._rememberChoiceDll)
							{
								break;
							}
						}
					}
				}
				// From here on, the event handler shows popups itself.
				this._showRuntimeCppPopup = true;
				// First tick after 1000 ms, then every 1000 ms.
				this._cppDllCheckTimer = new Timer(new TimerCallback(this.UpdateCppDllCheck), null, 1000, 1000);
				// The LINQ query is deferred, so it filters the service's AdditionalFiles whenever
				// it is enumerated, not at this moment.
				CustomIntegrityVerifierService.AddtionalChmFiles = from f in this._digitalSignatureService.AdditionalFiles
				where f.Name.EndsWith(".chm")
				select f;
			};
			// Runs InitializeApplicationServices off the UI thread; ProgressChanged is raised on
			// the UI thread and moves the splash bar.
			this._worker = new BackgroundWorker();
			this._worker.WorkerReportsProgress = true;
			this._worker.ProgressChanged += this.worker_ProgressChanged;
			this._worker.DoWork += delegate(object s1, DoWorkEventArgs e1)
			{
				this.InitializeApplicationServices();
			};
			this._worker.RunWorkerCompleted += delegate(object s2, RunWorkerCompletedEventArgs e2)
			{
				// No window opens over services that failed to initialize.
				if (e2.Error != null)
				{
					throw new InvalidOperationException("The application services could not be initialized.", e2.Error);
				}
				// The shell window is created on the UI thread only after the services are ready;
				// the end worker is started after it.
				ShellWindowSample shellWindowSample = new ShellWindowSample();
				Application.Current.MainWindow = shellWindowSample;
				DispatcherHelper.WaitForPriority(DispatcherPriority.ApplicationIdle);
				_workerEnd.RunWorkerAsync();
				(s2 as BackgroundWorker).Dispose();
			};
            // Parallel, calls InitializeApplicationServices in parallel
			this._worker.RunWorkerAsync();
		}

		private void HackUserControlStyleInit()
		{
			Assembly assembly = Assembly.GetAssembly(typeof(Control));
			if (assembly != null)
			{
				Type[] types = assembly.GetTypes();
				foreach (Type type in types)
				{
					if (type.IsSubclassOf(typeof(Control)) && !type.IsAbstract && type.IsPublic)
					{
						Application.Current.TryFindResource(type);
					}
				}
			}
		}

		/// <summary>
		/// The other switches are read only when a /guid= argument exists. Without one, the first
		/// real command-line argument is treated as a file to open.
		/// </summary>
		private void TreatArguments(string[] args)
		{
			string text = string.Join(" ", args);
			this._logger.LogInfo("args = {0}", new object[]
			{
				text
			});
			string[] array = args;
			string arg = array.FirstOrDefault((string s) => s.StartsWith("/guid="));
			if (!string.IsNullOrEmpty(arg))
			{
				this._logger.LogInfo("Guid arg = {0}", new object[]
				{
					arg
				});
				Guid launcherId;
				// The prefix is cut off, so "/guid=X" yields "X"; an unparsable value leaves the
				// launcher id unchanged.
				if (Guid.TryParse(arg.Substring("/guid=".Length, arg.Length - "/guid=".Length), out launcherId))
				{
					GlobalSettings.SoMachineOneLauncherId = launcherId;
				}
				// This checks the current setting, which may hold a value set before this call.
				if (!GlobalSettings.SoMachineOneLauncherId.Equals(Guid.Empty))
				{
					this._logger.LogInfo("SoMachineBasic launched by SoMachineOne {0}", new object[]
					{
						GlobalSettings.SoMachineOneLauncherId
					});
				}
				string arg2 = array.FirstOrDefault((string s) => s.StartsWith("/corId="));
				Guid correlationId;
				if (!string.IsNullOrEmpty(arg2) && Guid.TryParse(arg2.Substring("/corId=".Length, arg2.Length - "/corId=".Length), out correlationId))
				{
					GlobalSettings.CorrelationId = correlationId;
				}
				string arg3 = array.FirstOrDefault((string s) => s.StartsWith("/smbId="));
				Guid smbId;
				if (!string.IsNullOrEmpty(arg3) && Guid.TryParse(arg3.Substring("/smbId=".Length, arg3.Length - "/smbId=".Length), out smbId))
				{
					GlobalSettings.SmbId = smbId;
				}
				string arg4 = array.FirstOrDefault((string s) => s.StartsWith("/file="));
				if (!string.IsNullOrEmpty(arg4))
				{
					this._logger.LogInfo("File full path arg = {0}", new object[]
					{
						arg4
					});
					string text2 = arg4.Substring("/file=".Length, arg4.Length - "/file=".Length);
					// A path is accepted even when the file does not exist if a non-empty SmbId is
					// set; /smbId= is parsed above for that reason.
					if (File.Exists(text2) || GlobalSettings.SmbId != Guid.Empty)
					{
						GlobalSettings.FileFullPath = text2;
					}
				}
				string arg5 = array.FirstOrDefault((string s) => s.StartsWith("/device="));
				if (!string.IsNullOrEmpty(arg5))
				{
					this._logger.LogInfo("Device type arg = {0}", new object[]
					{
						arg5
					});
					GlobalSettings.DeviceType = arg5.Substring("/device=".Length, arg5.Length - "/device=".Length);
				}
				string arg6 = array.FirstOrDefault((string s) => s.StartsWith("/uilanguage="));
				if (!string.IsNullOrEmpty(arg6))
				{
					this._logger.LogInfo("UI language arg = {0}", new object[]
					{
						arg6
					});
					string uiLanguage = arg6.Substring("/uilanguage=".Length, arg6.Length - "/uilanguage=".Length);
					this.SetUiLanguage(uiLanguage);
				}
			}
			else if (Environment.GetCommandLineArgs().Count<string>() > 1)
			{
				// Element 0 is the executable path, so element 1 is the first user argument; it is
				// used only when the file exists.
				string text3 = Environment.GetCommandLineArgs()[1];
				this._logger.LogInfo("Open with: File full path arg = {0}", new object[]
				{
					text3
				});
				if (File.Exists(text3))
				{
					GlobalSettings.FileFullPath = text3;
				}
			}
		}

		/// Sets language of the application in the language that it was given by the user in installation time
		/// <param name="uiLanguage">language in which user install product</param>
		private void SetUiLanguage(string uiLanguage)
		{
			this._logger.LogInfo("Set UI language: {0}", new object[]
			{
				uiLanguage
			});
			if (!string.IsNullOrEmpty(uiLanguage))
			{
				LanguageHelper.Language language = null;
				foreach (LanguageHelper.Language language2 in LanguageHelper.AllLanguages)
				{
					if (language2.Code.Substring(0, 2) == uiLanguage)
					{
						language = language2;
					}
				}
				if (language != null)
				{
					CultureInfo applicationCulture = new CultureInfo(language.Code);
					SoMachineBasicContext.Instance.ApplicationContext.ApplicationCulture = applicationCulture;
					SoMachineBasicContext.Instance.ApplicationContext.ApplicationUiCulture = applicationCulture;
				}
				else
				{
					this._logger.LogInfo("UI language {0} unknown. UI language not set.", new object[]
					{
						uiLanguage
					});
				}
			}
		}

		private static void OnTreeViewItemPreviewMouseRightButtonDown(object sender, RoutedEventArgs e)
		{
			TreeViewItem treeViewItem = sender as TreeViewItem;
			if (treeViewItem != null)
			{
				treeViewItem.IsSelected = true;
			}
		}

		private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// The percentage comes from ReportProgressionImplementation; the current message is
			// kept.
			this._splashScreenViewModel.ProgressInfo.UpdateProgress((double)e.ProgressPercentage, this._splashScreenViewModel.ProgressInfo.Message);
		}

		/// <summary>
		/// Receives a callback for reporting progress and is invoked on the worker thread.
		/// </summary>
		public Action<ReportProgressionDelegate> TodoOnInitializeApplicationServices { get; set; }

		private void InitializeApplicationServices()
		{
			// When null, no services are initialized and the worker completes at once.
			if (this.TodoOnInitializeApplicationServices != null)
			{
				this.TodoOnInitializeApplicationServices.Invoke(new ReportProgressionDelegate(this.ReportProgressionImplementation));
			}
		}

		private void ReportProgressionImplementation(string message, int currentStep, int maxSteps)
		{
			// Changes only the message and keeps the current value; the value itself arrives
			// through ReportProgress.
			this._splashScreenViewModel.ProgressInfo.UpdateProgress(this._splashScreenViewModel.ProgressInfo.ValueCompleted, message);
			// Integer arithmetic: with maxSteps 10 and currentStep 3 this gives 50 * 3 / 10 + 8 =
			// 23. For steps up to maxSteps it stays between 8 and 58. maxSteps must not be zero.
			int num = 50 * currentStep / maxSteps + 8;
			this._worker.ReportProgress(num);
		}

		/// <summary>
		/// Disposal runs before the base exit handling.
		/// </summary>
		protected override void OnExit(ExitEventArgs e)
		{
			this.Dispose();
			base.OnExit(e);
		}

		/// <summary>
		/// While a main window exists, the session end is cancelled after that window is asked to
		/// close.
		/// </summary>
		private void OnSessionEnding(object sender, SessionEndingCancelEventArgs e)
		{
			if (Application.Current.MainWindow != null)
			{
				Application.Current.MainWindow.Close();
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Disposes the signature service if it was created. It then resolves two services from the
		/// ServiceLocator and casts each to IDisposable, so both registered instances must
		/// implement IDisposable.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!this._disposed)
			{
				if (this._digitalSignatureService != null)
				{
					this._digitalSignatureService.Dispose();
				}
                var asyncCodeGeneratorService = ServiceLocator.Current.GetInstance<JaldeMex.Automation.SoMachineBasic.CodeGeneratorService.IAsyncCodeGeneratorService>();
				((IDisposable)asyncCodeGeneratorService).Dispose();
                var applicationActivationService = ServiceLocator.Current.GetInstance<IApplicationActivationService>();
				((IDisposable)applicationActivationService).Dispose();
                this._disposed = true;
			}
		}

		/// <summary>
		/// Dispose class
		/// </summary>
		public void Dispose()
		{
			// CppDllCheckTimer gets initialized at the end of the start, so an exit before that has none.
			if (this._cppDllCheckTimer != null)
			{
				this._cppDllCheckTimer.Dispose();
			}
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Returns the live list, so callers see and affect the same collection the event handler
		/// fills.
		/// </summary>
		public List<IVerificationResult> BadAssemblies
		{
			get
			{
				return this._badAssemblies;
			}
		}

		/// <summary>
		/// currentStep and maxSteps feed the integer percentage in ReportProgressionImplementation;
		/// maxSteps must not be zero.
		/// </summary>
		public delegate void ReportProgressionDelegate(string message, int currentStep, int maxSteps);
	}
}
