// Stand-in for the gateway service: hosts the program's duplex contract and the gateway manager spy, keeps what each program reported, and sends it the gateway's requests.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ServiceModel;
using JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts;

namespace JaldeMex.Automation.SoMachineBasic.GatewayStandIn
{
    /// <summary>
    /// What one connected program (by smbId) reported to the gateway.
    /// </summary>
    public class ConnectedProgram
    {
        public int ProcessId { get; set; }

        public bool Connected { get; set; }

        public int HeartBeats { get; set; }

        public ISmbServiceDuplexCallback Callback { get; set; }

        /// <summary>
        /// Notifications in arrival order, e.g. "ProjectSaved Ok C:\p.smbp".
        /// </summary>
        public List<string> Notifications { get; } = new List<string>();
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class GatewayService : ISmbServiceDuplex, IGatewayManagerSpyService
    {
        public ConcurrentDictionary<Guid, ConnectedProgram> Programs { get; } = new ConcurrentDictionary<Guid, ConnectedProgram>();

        /// <summary>
        /// Session ids for which the gateway manager was asked to start.
        /// </summary>
        public List<int> GatewayManagerStarts { get; } = new List<int>();

        /// <summary>
        /// While false the gateway answers heartbeats with "not alive".
        /// </summary>
        public bool ConfirmAlive { get; set; } = true;

        /// <summary>
        /// While false the gateway refuses the programs that connect.
        /// </summary>
        public bool AcceptConnections { get; set; } = true;

        public bool Connect(Guid smbId, int pid)
        {
            if (!AcceptConnections)
            {
                return false;
            }
            var program = Programs.GetOrAdd(smbId, id => new ConnectedProgram());
            program.ProcessId = pid;
            program.Connected = true;
            program.Callback = OperationContext.Current.GetCallbackChannel<ISmbServiceDuplexCallback>();
            return true;
        }

        public bool Disconnect(Guid smbId)
        {
            ConnectedProgram program;
            if (!Programs.TryGetValue(smbId, out program))
            {
                return false;
            }
            program.Connected = false;
            return true;
        }

        public bool IsAlive(Guid smbId)
        {
            ConnectedProgram program;
            if (!Programs.TryGetValue(smbId, out program))
            {
                return false;
            }
            lock (program)
            {
                program.HeartBeats++;
            }
            return ConfirmAlive && program.Connected;
        }

        public void NotifyProjectSaved(Guid smbId, ResponseCode responseCode, string projectFilePath)
        {
            Record(smbId, "ProjectSaved {0} {1}", responseCode, projectFilePath);
        }

        public void NotifyProjectDirty(Guid smbId)
        {
            Record(smbId, "ProjectDirty");
        }

        public void NotifyClientClosed(Guid smbId)
        {
            Record(smbId, "ClientClosed");
        }

        public void NotifyOpenProjectResult(Guid smbId, Guid correlationId, ResponseCode responseCode, string projectFileFullPath, string deviceType)
        {
            Record(smbId, "OpenProjectResult {0} {1} {2} {3}", correlationId, responseCode, projectFileFullPath, deviceType);
        }

        public void NotifyCreateProjectResult(Guid smbId, Guid correlationId, ResponseCode responseCode, string projectFileFullPath, string deviceName)
        {
            Record(smbId, "CreateProjectResult {0} {1} {2} {3}", correlationId, responseCode, projectFileFullPath, deviceName);
        }

        public void StartGatewayManagerIfNotRunning(int sessionId)
        {
            lock (GatewayManagerStarts)
            {
                GatewayManagerStarts.Add(sessionId);
            }
            Console.WriteLine("Start the gateway manager for session {0}", sessionId);
        }

        /// <summary>
        /// A notification from a program that never connected is refused.
        /// </summary>
        private void Record(Guid smbId, string format, params object[] args)
        {
            ConnectedProgram program;
            if (!Programs.TryGetValue(smbId, out program))
            {
                throw new FaultException(string.Format("Unknown program {0}", smbId));
            }
            var line = string.Format(format, args);
            lock (program.Notifications)
            {
                program.Notifications.Add(line);
            }
            Console.WriteLine("{0}: {1}", smbId, line);
        }

        /// <summary>
        /// Opens the two endpoints on this machine: the duplex service and the spy service.
        /// </summary>
        public ServiceHost Open(int duplexPort, int spyPort)
        {
            var host = new ServiceHost(this);
            // Under Mono, endpoints that share one binding instance open only the first listener.
            host.AddServiceEndpoint(typeof(ISmbServiceDuplex), new NetTcpBinding(SecurityMode.None), string.Format("net.tcp://localhost:{0}/SmbServiceDuplex", duplexPort));
            host.AddServiceEndpoint(typeof(IGatewayManagerSpyService), new NetTcpBinding(SecurityMode.None), string.Format("net.tcp://localhost:{0}/GatewayManagerSpyService", spyPort));
            host.Open();
            return host;
        }
    }
}
