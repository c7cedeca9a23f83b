/*
 * Tests the callback between the program and its gateway, each test inside its own LauncherSession
 * that is disposed by a using block even when an assertion fails. Requests are made through
 * session.CallBack and judged by their ResponseCode or ProjectState, and what the gateway received
 * is read back as text through session.NotificationsAfter, while session.View records the calls
 * made to the view. The tests share process-wide state: SoMachineBasicContext.Instance,
 * GlobalSettings.SmbId and the static heartbeat timer of GatewayDuplexCallBack. Any test that
 * changes a flag on this shared state puts it back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.MainApplication.SmbServiceDuplex;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.MainApplication.Tests
{
    public class GatewayDuplexCallBackTests
    {
        /// <summary>
        /// Reads the private static field by reflection, so it sees the one timer shared by every
        /// session in the process; if the field is renamed or made an instance field, GetField
        /// returns null and the test fails with a NullReferenceException, and a field of another
        /// type fails the cast.
        /// </summary>
        private static bool HeartBeatRunning()
        {
            var timer = (System.Timers.Timer)typeof(GatewayDuplexCallBack).GetField("_heartBeatTimer", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            return timer.Enabled;
        }

        [Fact]
        public void ConnectsWithItsIdAndProcessAndKeepsTheHeartBeat()
        {
            using (var session = new LauncherSession())
            {
                Assert.True(session.Program.Connected);
                Assert.Equal(Process.GetCurrentProcess().Id, session.Program.ProcessId);
                // The 3200 ms wait must leave room for at least two heartbeats, so a slower
                // heartbeat makes the next assertion fail.
                Thread.Sleep(3200);
                Assert.True(session.Program.HeartBeats >= 2);
                Assert.True(HeartBeatRunning());
            }
        }

        [Fact]
        public void SaveAnswersFromTheProjectFileAndNotifiesTheGateway()
        {
            using (var session = new LauncherSession())
            {
                Assert.Equal(ResponseCode.Ok, session.CallBack.SaveProject());
                // Contains only checks that the entry is present, so other notifications may come
                // with it; the entry carries the save result and the session's project file path.
                Assert.Contains("ProjectSaved Ok " + session.ProjectFile, session.NotificationsAfter(300));

                // With the file marked read-only, the same call answers ProjectFileReadonly
                // instead of Ok.
                File.SetAttributes(session.ProjectFile, FileAttributes.ReadOnly);
                Assert.Equal(ResponseCode.ProjectFileReadonly, session.CallBack.SaveProject());
            }
        }

        [Fact]
        public void SaveAsWritesTheGivenFile()
        {
            using (var session = new LauncherSession())
            {
                var copy = Path.Combine(session.Folder, "copy.smbp");
                Assert.Equal(ResponseCode.Ok, session.CallBack.SaveProjectAs(new FileInfo(copy)));
                Assert.True(File.Exists(copy));
            }
        }

        [Fact]
        public void BusyApplicationAnswersBusy()
        {
            using (var session = new LauncherSession())
            {
                var context = SoMachineBasicContext.Instance.ApplicationContext;
                // Setting the flag by hand is enough to make the callback treat the application as
                // busy; the finally block clears it so a failed assertion does not leave later
                // tests facing a busy application.
                context.OperationInProgress = true;
                try
                {
                    var callback = session.CallBack;
                    Assert.Equal(ProjectState.Busy, callback.GetProjectState());
                    Assert.Equal(ResponseCode.ApplicationBusy, callback.SaveProject());
                    Assert.Equal(ResponseCode.ApplicationBusy, callback.CloseProject());
                    // TM221CE24T is accepted in the other tests, so ApplicationBusy here comes
                    // from the flag and not from the reference.
                    Assert.Equal(ResponseCode.ApplicationBusy, callback.ChangeDeviceType("TM221CE24T"));
                }
                finally
                {
                    context.OperationInProgress = false;
                }
                Assert.Equal(ProjectState.Idle, session.CallBack.GetProjectState());
            }
        }

        [Fact]
        public void ControllerOperationAnswersBusyWhileItRunsAndShowsItsProgress()
        {
            using (var session = new LauncherSession())
            {
                // With no simulator running, connect and compile tells the user while the operation still runs.
                var context = SoMachineBasicContext.Instance.ApplicationContext;
                var seen = new List<string>();
                // The hook runs on each view call and records the project state and the progress
                // flag at that moment, which shows what the gateway would see in the middle of the
                // operation.
                session.View.OnCall = name => seen.Add(session.CallBack.GetProjectState() + " " + context.HasProgressStatus);
                // The simulator-missing warning is displayed through MainController.AttachedView,
                // so MainController must be set before the command runs; left null, the display
                // would throw.
                ConnectionPresenter.Instance.MainController = session.Presenter;
                session.Presenter.CallConnectAndCompileCommand.Execute(null);

                // Exactly one view call, the warning, happens while RunOperation still has the
                // application busy with its progress shown.
                Assert.Equal(new[] { "Busy True" }, seen);
                // After the operation ends, the finally block of RunOperation has cleared the busy
                // flag and the progress status.
                Assert.Equal(ProjectState.Idle, session.CallBack.GetProjectState());
                Assert.False(context.HasProgressStatus);
            }
        }

        [Fact]
        public void ChangeDeviceTypeLooksTheReferenceUp()
        {
            using (var session = new LauncherSession())
            {
                var callback = session.CallBack;
                // An unknown reference answers M221TypeNotFound and leaves the session's starting
                // type, TM221CE16R, in place.
                Assert.Equal(ResponseCode.M221TypeNotFound, callback.ChangeDeviceType("NO-SUCH-CONTROLLER"));
                Assert.Equal("TM221CE16R", callback.GetDeviceType());
                Assert.Equal(ResponseCode.Ok, callback.ChangeDeviceType("TM221CE24T"));
                Assert.Equal("TM221CE24T", callback.GetDeviceType());
            }
        }

        [Fact]
        public void CloseProjectClosesWithoutSaving()
        {
            using (var session = new LauncherSession())
            {
                Assert.Equal(ResponseCode.Ok, session.CallBack.ChangeDeviceType("TM221CE24T"));
                // The bytes are read after the device change, so if they are equal after the
                // close, the close did not write that change to the file.
                var saved = File.ReadAllBytes(session.ProjectFile);

                Assert.Equal(ResponseCode.Ok, session.CallBack.CloseProject());
                // After the close the presenter holds a default project with an empty FullName.
                Assert.True(session.Presenter.CurrentProject.IsDefaultProject);
                Assert.Equal(string.Empty, session.Presenter.CurrentProject.FullName);
                // The test waits 1500 ms before it looks for ExitApplication, so the exit does not
                // have to happen before CloseProject returns.
                Thread.Sleep(1500);
                Assert.Contains("ExitApplication", session.View.Calls);
                Assert.Equal(saved, File.ReadAllBytes(session.ProjectFile));
            }
        }

        [Fact]
        public void ProjectEventsReachTheGatewayWithTheIds()
        {
            using (var session = new LauncherSession())
            {
                // Marking the project dirty produces the first notification, "ProjectDirty"; the
                // expected list also requires the notifications to arrive in the order of the
                // calls.
                SoMachineBasicContext.Instance.CurrentProject.IsDirty = true;
                // OpenFileResult.ProjectNotFound reaches the gateway as ProjectFileNotFound, and
                // FoundDeviceStatus.Busy on the next line as CannotExecuteOperation; both results
                // carry the session's correlation id, the file and the device reference.
                session.CallBack.NotifyOpenProjectResult(OpenFileResult.ProjectNotFound, session.ProjectFile, "TM221CE16R");
                session.CallBack.NotifyCreateProjectResult(FoundDeviceStatus.Busy, session.ProjectFile, "TM221CE16R");
                session.CallBack.NotifyClientShutDown();

                var notifications = session.NotificationsAfter(300);
                Assert.Equal(new[]
                {
                    "ProjectDirty",
                    string.Format("OpenProjectResult {0} ProjectFileNotFound {1} TM221CE16R", session.CorrelationId, session.ProjectFile),
                    string.Format("CreateProjectResult {0} CannotExecuteOperation {1} TM221CE16R", session.CorrelationId, session.ProjectFile),
                    "ClientClosed"
                }, notifications);
            }
        }

        [Fact]
        public void GatewayRefusingTheProgramTellsTheUserAndCloses()
        {
            // When the gateway refuses the program, the user is shown a message, the application
            // exits, and the heartbeat is not left running.
            using (var session = new LauncherSession(accepted: false))
            {
                Assert.Equal(new[] { "Display", "ExitApplication" }, session.View.Calls);
                Assert.False(HeartBeatRunning());
            }
        }

        [Fact]
        public void GatewayThatStopsAnsweringStopsTheHeartBeatAndFaultsAreSwallowed()
        {
            using (var session = new LauncherSession())
            {
                // Once the gateway stops confirming that it is alive, the program disables its
                // heartbeat within the 2500 ms wait.
                session.Gateway.ConfirmAlive = false;
                Thread.Sleep(2500);
                Assert.False(HeartBeatRunning());
            }
            using (var session = new LauncherSession())
            {
                // With the gateway gone, the calls that fail must not reach the test as
                // exceptions, and the heartbeat must stop in the same way.
                session.StopGateway();
                Thread.Sleep(2500);
                Assert.False(HeartBeatRunning());
            }
            using (var session = new LauncherSession())
            {
                // The gateway refuses notifications from a program it does not know.
                GlobalSettings.SmbId = Guid.NewGuid();
                session.CallBack.NotifyClientShutDown();
                session.CallBack.NotifyOpenProjectResult(OpenFileResult.Successful, session.ProjectFile, "TM221CE16R");
                session.CallBack.NotifyCreateProjectResult(FoundDeviceStatus.FoundSuccessful, session.ProjectFile, "TM221CE16R");
                SoMachineBasicContext.Instance.CurrentProject.IsDirty = true;
                // The refused notifications leave the list empty, and none of the four calls above
                // may throw.
                Assert.Empty(session.NotificationsAfter(300));
            }
        }
    }
}
