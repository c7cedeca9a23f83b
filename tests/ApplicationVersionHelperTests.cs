/*
 * Checks that the complete application version is the fixed text "1.2 SP1 build " followed by the
 * revision part of the file version of the assembly holding GatewayDuplexCallBack.
 */
using JaldeMex.Automation.SoMachineBasic.MainApplication.Main;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.MainApplication.Tests
{
    public class ApplicationVersionHelperTests
    {
        [Fact]
        public void CompleteVersionJoinsVersionReleaseAndBuild()
        {
            var build = ApplicationVersionHelper.GetFileVersion(typeof(GatewayDuplexCallBack).Assembly).Revision;
            Assert.Equal("1.2 SP1 build " + build, ApplicationVersionHelper.GetCompleteApplicationVersion());
        }
    }
}
