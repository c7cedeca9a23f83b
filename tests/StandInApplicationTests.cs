/*
 * Drives the main and workspace presenters without a window, with views made of recording proxies
 * and a small service locator. The tests cover three things: upload returning the last downloaded
 * project, undo and redo of applied rung edits, and saving an unnamed project through the close
 * prompt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using CommonServiceLocator;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;
using JaldeMex.CustomerSoftware.IdqsFoundations.Undo;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.MainApplication.Tests
{
    // The window's Undo, Redo and Save handlers take WPF types, so these tests stop one step short of them: at the
    // undo manager they call outside a text box, and at the close prompt, which saves through the same path as Save.
    public class StandInApplicationTests
    {
        [Fact]
        public void UploadGivesBackTheDownloadedProjectAndFailsBeforeAnyDownload()
        {
            var view = new RecordingView();
            var presenter = new MainPresenter { AttachedView = view.View };
            // The connection commands go through the shared ConnectionPresenter instance, so it is
            // pointed at this presenter first.
            ConnectionPresenter.Instance.MainController = presenter;
            presenter.CallUploadCommand.Execute(null);
            // With nothing downloaded yet, the upload reports through the view's Display instead
            // of changing the project.
            Assert.Contains("Display", view.Calls);

            presenter.NewProject("TM221CE16R", null, false, false);
            presenter.CurrentProject.HardwareConfiguration.Plc.Extensions.Add(new DeviceObject("TM3DI16"));
            presenter.CallDownloadCommand.Execute(null);
            // Switching to a different controller and then uploading shows that the upload
            // restores the downloaded project (TM221CE16R with its TM3DI16 extension), not the
            // current one, and that the run state set after the download comes back with it.
            presenter.NewProject("TM221CE24T", null, false, false);
            presenter.CallRunCommand.Execute(null);
            presenter.CallUploadCommand.Execute(null);

            var plc = presenter.CurrentProject.HardwareConfiguration.Plc;
            Assert.Equal("TM221CE16R", plc.Cpu.Reference);
            Assert.Equal(new[] { "TM3DI16" }, plc.Extensions.Select(e => e.Reference));
            Assert.Equal(ControllerState.Running, plc.Cpu.State);
        }

        [Fact]
        public void AppliedRungEditIsUndoneAndRedone()
        {
            var undo = new UndoManager();
            var workspace = new ProgramWorkspaceController();
            // The presenter resolves its undo manager and workspace controller through the global
            // locator, so both must be registered before it is built.
            ServiceLocator.SetLocatorProvider(() => new Services(undo, workspace));
            var presenter = new ProgramWorkspacePresenter();
            var rung = workspace.GetSelectedRungController();
            rung.SelectedAddress = "%I0.1";
            // Each apply records one undo step, so two applies give two steps.
            presenter.ApplyAllCommand.Execute(null);
            rung.SelectedAddress = "%I0.2";
            presenter.ApplyAllCommand.Execute(null);

            undo.Undo();
            Assert.Equal("%I0.1", rung.SelectedAddress);
            // Undoing back to an applied state leaves the presenter clean.
            Assert.False(presenter.Dirty);
            undo.Redo();
            Assert.Equal("%I0.2", rung.SelectedAddress);
            // The one Redo uses up the only undone step.
            Assert.False(undo.CanRedo);
        }

        [Fact]
        public void SavingAProjectWithoutFileAsksForItsName()
        {
            // A unique temporary path keeps runs apart, and the finally block removes the saved
            // file.
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".smbp");
            var view = new AnsweringView(file);
            var presenter = new MainPresenter { AttachedView = view.View };
            presenter.NewProject();
            try
            {
                // Closing a new, unsaved project prompts to save. Yes leads to a save which, with
                // no file set, asks the view for a name. The close then goes ahead and returns
                // true.
                Assert.True(presenter.CloseExecuteFromOutside(null, EventArgs.Empty));
                Assert.Contains("GetNewProjectFullName", view.Calls);
                Assert.Equal(file, presenter.CurrentProject.FullName);
                Assert.False(presenter.CurrentProject.IsDirty);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Answers Yes to the save prompt and gives the file name asked for.
        /// </summary>
        private sealed class AnsweringView : RecordingView
        {
            private readonly string _file;

            public AnsweringView(string file)
            {
                _file = file;
            }

            public override IMessage Invoke(IMessage msg)
            {
                // The base call runs first so that every call is still recorded and value-type
                // returns still get their defaults. Only the two answered methods replace its
                // reply.
                var reply = base.Invoke(msg);
                var call = (IMethodCallMessage)msg;
                // The cast to object gives the two branches a common type, since an enum and a
                // string have none.
                var answer = call.MethodName == "Ask" ? QuestionResponses.Yes : call.MethodName == "GetNewProjectFullName" ? (object)_file : null;
                return answer == null ? reply : new ReturnMessage(answer, null, 0, call.LogicalCallContext, call);
            }
        }

        private sealed class Services : ServiceLocatorImplBase
        {
            private readonly object[] _services;

            public Services(params object[] services)
            {
                _services = services;
            }

            protected override object DoGetInstance(Type serviceType, string key)
            {
                // The requested type matches the first registered object that is an instance of
                // it, and the key is ignored. First throws when nothing matches.
                return _services.First(serviceType.IsInstanceOfType);
            }

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
            {
                return _services.Where(serviceType.IsInstanceOfType);
            }
        }
    }
}
