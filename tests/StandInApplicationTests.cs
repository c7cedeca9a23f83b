using System;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;
using JaldeMex.CustomerSoftware.IdqsFoundations.Undo;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.MainApplication.Tests
{
    // The window's Undo and Redo handlers take WPF types, so the undo test stops at the undo manager they call
    // outside a text box.
    public class StandInApplicationTests
    {
        [Fact]
        public void UploadGivesBackTheDownloadedProjectAndFailsBeforeAnyDownload()
        {
            var view = new RecordingView();
            var presenter = new MainPresenter { AttachedView = view.View };
            ConnectionPresenter.Instance.MainController = presenter;
            presenter.CallUploadCommand.Execute(null);
            Assert.Contains("Display", view.Calls);

            presenter.NewProject("TM221CE16R", null, false, false);
            presenter.CurrentProject.HardwareConfiguration.Plc.Extensions.Add(new DeviceObject("TM3DI16"));
            presenter.CallDownloadCommand.Execute(null);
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
            ServiceLocator.SetLocatorProvider(() => new Services(undo, workspace));
            var presenter = new ProgramWorkspacePresenter();
            var rung = workspace.GetSelectedRungController();
            rung.SelectedAddress = "%I0.1";
            presenter.ApplyAllCommand.Execute(null);
            rung.SelectedAddress = "%I0.2";
            presenter.ApplyAllCommand.Execute(null);

            undo.Undo();
            Assert.Equal("%I0.1", rung.SelectedAddress);
            Assert.False(presenter.Dirty);
            undo.Redo();
            Assert.Equal("%I0.2", rung.SelectedAddress);
            Assert.False(undo.CanRedo);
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
                return _services.First(serviceType.IsInstanceOfType);
            }

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
            {
                return _services.Where(serviceType.IsInstanceOfType);
            }
        }
    }
}
