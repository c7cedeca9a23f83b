// Stand-in for the rest of the application: AutoSaveProjectService, backs up the modified project every 5 minutes and lists the backups left.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
using JaldeMex.Automation.SoMachineBasic.Entities;
using Timer = System.Timers.Timer;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services
{
    public class AutoSaveProjectService
    {
        private const double Period = 5 * 60 * 1000;
        private static readonly string BackupFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "JaldeMex", "SoMachineBasic", "Backup");

        private readonly ILogger _logger = LoggerManager.Get("AutoSave");
        private Timer _timer;

        public static AutoSaveProjectService Instance { get; } = new AutoSaveProjectService();

        // Backups left by a previous session that ended with unsaved changes.
        public static IEnumerable<FileInfo> ListBackupFiles()
        {
            var folder = new DirectoryInfo(BackupFolder);
            return folder.Exists ? folder.GetFiles("*.smbp") : new FileInfo[0];
        }

        // Every period, copies a modified project to the backup folder, and removes its backup once saved.
        public void Start()
        {
            var context = SynchronizationContext.Current;
            _timer = new Timer(Period);
            _timer.Elapsed += (s, e) =>
            {
                if (context != null)
                {
                    context.Post(state => Backup(), null);
                }
                else
                {
                    Backup();
                }
            };
            _timer.Start();
        }

        private void Backup()
        {
            var project = SoMachineBasicContext.Instance.CurrentProject;
            var backup = Path.Combine(BackupFolder, (string.IsNullOrEmpty(project.Name) ? "Untitled" : Path.GetFileNameWithoutExtension(project.Name)) + ".backup.smbp");
            if (project.IsDirty)
            {
                Directory.CreateDirectory(BackupFolder);
                _logger.LogInfo("Backup of {0}: {1}", project.FullName, project.SaveCopy(backup));
            }
            else if (File.Exists(backup))
            {
                File.Delete(backup);
            }
        }
    }
}
