namespace JaldeMex.Automation.SoMachineBasic.MainApplication.GatewayManagerSpyServiceReference {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="GatewayManagerSpyServiceReference.IFacadeGatewayService", CallbackContract=typeof(JaldeMex.Automation.SoMachineBasic.MainApplication.GatewayManagerSpyServiceReference.IFacadeGatewayServiceCallback))]
    public interface IFacadeGatewayService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFacadeGatewayService/Connect", ReplyAction="http://tempuri.org/IFacadeGatewayService/ConnectResponse")]
        void Connect();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFacadeGatewayService/Disconnect", ReplyAction="http://tempuri.org/IFacadeGatewayService/DisconnectResponse")]
        void Disconnect();
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IFacadeGatewayServiceCallback {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFacadeGatewayService/NumberConnectedClientsUpdated", ReplyAction="http://tempuri.org/IFacadeGatewayService/NumberConnectedClientsUpdatedResponse")]
        void NumberConnectedClientsUpdated(int numberConnectedClients);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFacadeGatewayService/FrameSent", ReplyAction="http://tempuri.org/IFacadeGatewayService/FrameSentResponse")]
        void FrameSent(string frame);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IFacadeGatewayService/FrameReceived", ReplyAction="http://tempuri.org/IFacadeGatewayService/FrameReceivedResponse")]
        void FrameReceived(string frame);
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="GatewayManagerSpyServiceReference.IGatewayManagerSpyService")]
    public interface IGatewayManagerSpyService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGatewayManagerSpyService/StartGatewayManagerIfNotRunning", ReplyAction="http://tempuri.org/IGatewayManagerSpyService/StartGatewayManagerIfNotRunningResponse" )]
        void StartGatewayManagerIfNotRunning(int sessionId);
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="GatewayManagerSpyServiceReference.INetManageService")]
    public interface INetManageService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/INetManageService/ExecuteNetmanageService", ReplyAction="http://tempuri.org/INetManageService/ExecuteNetmanageServiceResponse" )]
        byte[][] ExecuteNetmanageService(byte[] requestPdu);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/INetManageService/ExecuteNetmanageServiceBySymbolic", ReplyAction="http://tempuri.org/INetManageService/ExecuteNetmanageServiceBySymbolicResponse")]
        System.Collections.Generic.Dictionary<string, byte[]> ExecuteNetmanageServiceBySymbolic(string symbolicName, byte[] requestPdu);
    }
}
