// Stand-in for the rest of the application: ProjectSavedEventArgs, the result and file of a project save.
using System;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main
{
    public class ProjectSavedEventArgs : EventArgs
    {
        public ProjectSavedEventArgs(SaveProjectResult saveProjectResult, string projectFilePath)
        {
            SaveProjectResult = saveProjectResult;
            ProjectFilePath = projectFilePath;
        }

        public SaveProjectResult SaveProjectResult { get; private set; }

        public string ProjectFilePath { get; private set; }
    }
}
