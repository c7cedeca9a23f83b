// Stand-in for the maker's frameworks: RecentFilesManager, the last opened project files, read from the user's data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Services
{
    public class RecentFilesManager
    {
        private static readonly string FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "JaldeMex", "RecentFiles.txt");

        public static RecentFilesManager Instance { get; } = new RecentFilesManager();

        public int MaximumOfFiles { get; set; }

        public List<string> Files { get; } = new List<string>();

        public void Load()
        {
            Files.Clear();
            if (File.Exists(FilePath))
            {
                Files.AddRange(File.ReadAllLines(FilePath).Take(MaximumOfFiles));
            }
        }
    }
}
