// Stand-in for the rest of the application: BackupFoundPresenter, the backups found at start and the one chosen to open.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Popups
{
    public class BackupFoundPresenter
    {
        public BackupFoundPresenter(IEnumerable<FileInfo> files)
        {
            Files = files.ToList();
            SelectedFile = Files.FirstOrDefault();
        }

        public IList<FileInfo> Files { get; private set; }

        public FileInfo SelectedFile { get; set; }

        // The backup the user chose to open; null when none.
        public FileInfo ToOpen { get; set; }
    }
}
