namespace JaldeMex.Automation.SoMachineBasic.MainApplication.SmbServiceDuplex {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SmbServiceDuplexClient : System.ServiceModel.DuplexClientBase<ISmbServiceDuplex>, ISmbServiceDuplex {

        public SmbServiceDuplexClient(System.ServiceModel.InstanceContext callbackInstance) : 
                base(callbackInstance) {
        }

        public SmbServiceDuplexClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName) {
        }

        public SmbServiceDuplexClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }

        public SmbServiceDuplexClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }

        public SmbServiceDuplexClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }

        public bool Connect(System.Guid smbId, int pid) {
            return base.Channel.Connect(smbId, pid);
        }

        public bool Disconnect(System.Guid smbId) {
            return base.Channel.Disconnect(smbId);
        }

        public bool IsAlive(System.Guid smbId) {
            return base.Channel.IsAlive(smbId);
        }

        public void NotifyProjectSaved(System.Guid smbId, JaldeMex.Automation.SoMachineBasic.MainApplication.SmbServiceDuplex.ResponseCode responseCode, string projectFilePath) {
            base.Channel.NotifyProjectSaved(smbId, responseCode, projectFilePath);
        }

        public void NotifyProjectDirty(System.Guid smbId) {
            base.Channel.NotifyProjectDirty(smbId);
        }

        public void NotifyClientClosed(System.Guid smbId) {
            base.Channel.NotifyClientClosed(smbId);
        }

        public void NotifyOpenProjectResult(System.Guid smbId, System.Guid correlationId, JaldeMex.Automation.SoMachineBasic.MainApplication.SmbServiceDuplex.ResponseCode responseCode, string projectFileFullPath, string deviceType) {
            base.Channel.NotifyOpenProjectResult(smbId, correlationId, responseCode, projectFileFullPath, deviceType);
        }

        public void NotifyCreateProjectResult(System.Guid smbId, System.Guid correlationId, JaldeMex.Automation.SoMachineBasic.MainApplication.SmbServiceDuplex.ResponseCode responseCode, string projectFileFullPath, string deviceName) {
            base.Channel.NotifyCreateProjectResult(smbId, correlationId, responseCode, projectFileFullPath, deviceName);
        }
    }
}
