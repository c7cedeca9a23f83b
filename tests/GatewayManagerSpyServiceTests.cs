using System.Diagnostics;
using JaldeMex.Automation.SoMachineBasic.GatewayStandIn;
using JaldeMex.Automation.SoMachineBasic.MainApplication.GatewayManagerSpyServiceReference;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.MainApplication.Tests
{
    public class GatewayManagerSpyServiceTests
    {
        [Fact]
        public void AsksTheGatewayToStartItsManagerForTheSession()
        {
            var gateway = new GatewayService();
            // The proxy below is built without arguments, so it takes its endpoint from the
            // application configuration, and these ports must match it.
            var host = gateway.Open(8731, 8732);
            try
            {
                var sessionId = Process.GetCurrentProcess().SessionId;
                var proxy = new GatewayManagerSpyServiceClient();
                proxy.StartGatewayManagerIfNotRunning(sessionId);
                proxy.Abort();
                // Exactly one start must be recorded, carrying the current process's session id.
                Assert.Equal(new[] { sessionId }, gateway.GatewayManagerStarts);
            }
            finally
            {
                // Aborting in finally frees both ports even when the assertion fails, so later
                // tests can listen on them again.
                host.Abort();
            }
        }
    }
}
