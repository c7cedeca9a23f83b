// Stand-in for the rest of the application: creates, opens, saves, closes the current project and changes its controller.
using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    public static class ProjectHelper
    {
        private static readonly ILogger Logger = LoggerManager.Get("ProjectHelper");

        private static Guid _smbId;

        // Id given by the external launcher to this instance; setting one marks the application as launched by it.
        public static Guid SmbId
        {
            get
            {
                return _smbId;
            }

            set
            {
                _smbId = value;
                Context.ApplicationContext.IsLaunchedByExternalApplication = value != Guid.Empty;
            }
        }

        public static IMainView AttachedView { get; set; }

        private static ISoMachineBasicContext Context
        {
            get { return SoMachineBasicContext.Instance; }
        }

        private static bool IsBusy
        {
            get { return Context.ApplicationContext.OperationInProgress; }
        }

        public static FoundDeviceStatus NewProject(string reference)
        {
            var status = FindController(reference);
            if (status == FoundDeviceStatus.FoundSuccessful)
            {
                Context.CurrentProject.New(reference);
            }

            Logger.LogInfo("New project with {0}: {1}", reference, status);
            return status;
        }

        public static OpenFileResult OpenProject(string path)
        {
            var result = Context.CurrentProject.Open(path);
            Logger.LogInfo("Open project {0}: {1}", path, result);
            return result;
        }

        // Saves to the given path, or to the project's own file when path is null or empty.
        public static SaveProjectResult SaveProject(string path)
        {
            var project = Context.CurrentProject;
            var result = IsBusy ? SaveProjectResult.Busy : project.Save(string.IsNullOrEmpty(path) ? project.FullName : path);
            Logger.LogInfo("Save project {0}: {1}", path, result);
            return result;
        }

        public static CloseProjectResult CloseWithoutSavingFromExternalApplication()
        {
            if (IsBusy)
            {
                return CloseProjectResult.Busy;
            }

            Logger.LogInfo("SMB {0}: project {1} closed without saving", SmbId, Context.CurrentProject.FullName);
            Context.CurrentProject.Close();
            return CloseProjectResult.Successful;
        }

        public static FoundDeviceStatus ChangeDeviceType(string reference)
        {
            var status = FindController(reference);
            if (status == FoundDeviceStatus.FoundSuccessful)
            {
                Context.CurrentProject.HardwareConfiguration.Plc.Cpu.Reference = reference;
                Context.CurrentProject.IsDirty = true;
            }

            Logger.LogInfo("SMB {0}: change controller to {1}: {2}", SmbId, reference, status);
            return status;
        }

        private static FoundDeviceStatus FindController(string reference)
        {
            if (IsBusy)
            {
                return FoundDeviceStatus.Busy;
            }

            return CatalogHelper.IsController(new CatalogueService().GetCatalogueItem(reference)) ? FoundDeviceStatus.FoundSuccessful : FoundDeviceStatus.NotFound;
        }
    }
}
