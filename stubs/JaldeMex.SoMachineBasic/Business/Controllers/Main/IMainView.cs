// Stand-in for the rest of the application: IMainView, the main window as the presenters see it (no WPF type in it).
using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.ProjectManagement.Twido.Macros;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleAskPassword;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCompareProjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main
{
    public interface IMainView
    {
        string ContactLink { get; }

        void SetWindowTitle(string fileName);

        void WarnThatProjectOpenFail(OpenFileResult result);

        string GetOpenProjectFileFullName();

        string GetNewProjectFullName();

        string GetNewExampleFullName();

        string GetSoCloudFileFullName();

        void ExitApplication(bool closeByExternalApplication = false);

        void Display(string message, string title, InformationLevel level);

        QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses);

        void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false);

        string GetCurrentUserTask();

        void UpdateTaskSelectorItem(bool areItemsShowed, bool isXintuCpu);

        bool SetUserTask(string userTaskId);

        bool NavigateToHardwareConfigurationTab();

        bool NavigateToConfigErrorWindow();

        bool NavigateToConfigSerialLineWindow();

        bool NavigateToEthernetConfigurationView();

        bool NavigateToSoftwareConfigrationTab();

        bool NavigateToGlobalPropertiesConfigurationTab();

        bool NavigateToDisplayTab();

        bool NavigateToSoftwareErrorWindow();

        bool NavigateToDisplayErrorWindow();

        bool NavigateToSoftwareManagementLevelWindow();

        bool NavigateToCommissioningWindow();

        bool NavigateToConnectionView();

        bool NavigateToSearchWindow();

        bool NavigateToTraceView();

        bool NavigateToProjectProtectionView();

        bool NavigateToApplicationProtectionView();

        void NavigateToLeftTab(object obj);

        void NavigateToRightTab(object obj);

        bool AskPassword(PasswordType type, Func<string, bool> verifyPassword);

        void AskApplyChangesInTheCurrentView();

        bool CanApplyChangesInTheCurrentView();

        void OnProjectExporting();

        MacroConversionFlag AskMacroTypesAllowedToBeConverted(MacroConversionFlag detectedTypes);

        void DisplayProjectAndFileDifferences(ProjectDescriptor project1, ProjectDescriptor project2);
    }
}
