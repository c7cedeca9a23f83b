using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel;
using System.Threading;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
using JaldeMex.Automation.SoMachineBasic.GatewayStandIn;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace JaldeMex.Automation.SoMachineBasic.MainApplication.Tests
{
    internal static class GatewayFirst
    {
        /// <summary>
        /// Mono's WCF finds the client's contract by scanning the loaded assemblies in load order, and stops at the
        /// first one whose types need WPF (the program and the stand-ins). The gateway's assembly, which serves the
        /// same contract, is therefore loaded before them.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void LoadGateway()
        {
            typeof(GatewayService).Assembly.GetTypes();
        }
    }

    /// <summary>
    /// Records the calls the presenter makes on its view.
    /// </summary>
    internal class RecordingView : RealProxy
    {
        public readonly List<string> Calls = new List<string>();

        // Runs at each call, while the presenter waits on the view.
        public Action<string> OnCall;

        public RecordingView() : base(typeof(IMainView))
        {
        }

        public IMainView View => (IMainView)GetTransparentProxy();

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            lock (Calls)
            {
                Calls.Add(call.MethodName);
            }
            OnCall?.Invoke(call.MethodName);
            var returnType = ((MethodInfo)call.MethodBase).ReturnType;
            var result = returnType != typeof(void) && returnType.IsValueType ? Activator.CreateInstance(returnType) : null;
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }

    /// <summary>
    /// A program started by the launcher: the stand-in gateway listening on App.config's ports, a project file in a
    /// temporary folder, the presenter and the gateway callback as the main window joins them.
    /// </summary>
    internal sealed class LauncherSession : IDisposable
    {
        public readonly GatewayService Gateway = new GatewayService();
        public readonly RecordingView View = new RecordingView();
        public readonly Guid SmbId = Guid.NewGuid();
        public readonly Guid CorrelationId = Guid.NewGuid();
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "launcher-" + Guid.NewGuid().ToString("N"));
        public readonly string ProjectFile;
        public readonly MainPresenter Presenter;
        public readonly GatewayDuplexCallBack CallBack;
        private readonly ServiceHost _host;

        public LauncherSession(bool accepted = true)
        {
            Directory.CreateDirectory(Folder);
            ProjectFile = Path.Combine(Folder, "project.smbp");
            GlobalSettings.SmbId = SmbId;
            GlobalSettings.CorrelationId = CorrelationId;
            Presenter = new MainPresenter { AttachedView = View.View };
            Presenter.NewProject("TM221CE16R", new FileInfo(ProjectFile), true, false);
            View.Calls.Clear();
            Gateway.AcceptConnections = accepted;
            _host = Gateway.Open(8731, 8732);
            try
            {
                // The window joins the callback on its UI thread, whose dispatcher then runs the gateway's requests;
                // here the test thread waits on those requests, so they run on the channel's own threads.
                SynchronizationContext.SetSynchronizationContext(null);
                CallBack = new GatewayDuplexCallBack(Presenter);
            }
            catch
            {
                _host.Abort();
                throw;
            }
        }

        public ConnectedProgram Program => Gateway.Programs[SmbId];

        public List<string> NotificationsAfter(int milliseconds)
        {
            Thread.Sleep(milliseconds);
            lock (Program.Notifications)
            {
                return Program.Notifications.ToList();
            }
        }

        public void StopGateway()
        {
            _host.Abort();
        }

        public void Dispose()
        {
            CallBack.Dispose();
            _host.Abort();
            foreach (var file in Directory.GetFiles(Folder))
            {
                File.SetAttributes(file, FileAttributes.Normal);
            }
            Directory.Delete(Folder, true);
        }
    }
}
