namespace JaldeMex.Automation.SoMachineBasic.MainApplication.GatewayManagerSpyServiceReference {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GatewayManagerSpyServiceClient : System.ServiceModel.ClientBase<IGatewayManagerSpyService>, IGatewayManagerSpyService {

        public GatewayManagerSpyServiceClient() {
        }

        public GatewayManagerSpyServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public GatewayManagerSpyServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public GatewayManagerSpyServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public GatewayManagerSpyServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public void StartGatewayManagerIfNotRunning(int sessionId) {
            base.Channel.StartGatewayManagerIfNotRunning(sessionId);
        }
    }
}
