using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.MainApplication.Tests
{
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
    }
}
