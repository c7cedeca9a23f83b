namespace JaldeMex.Automation.SoMachineBasic.MainApplication.GatewayManagerSpyServiceReference {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class NetManageServiceClient : System.ServiceModel.ClientBase<INetManageService>, INetManageService {

        public NetManageServiceClient() {
        }

        public NetManageServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public NetManageServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public NetManageServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public NetManageServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public byte[][] ExecuteNetmanageService(byte[] requestPdu) {
            return base.Channel.ExecuteNetmanageService(requestPdu);
        }

        public System.Collections.Generic.Dictionary<string, byte[]> ExecuteNetmanageServiceBySymbolic(string symbolicName, byte[] requestPdu) {
            return base.Channel.ExecuteNetmanageServiceBySymbolic(symbolicName, requestPdu);
        }
    }
}
