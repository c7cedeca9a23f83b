/*
 * Turns F1 help requests in the main window into help section ids. BindHelp hooks the F1 key and
 * registers one handler per control type. When help is requested, the matching handler receives
 * the control as sender and writes the chosen id into the SectionId of the HelpSectionEventArgs.
 * Most handlers choose from the type or enum value of the control's DataContext view model; the
 * catalogue accordion handler matches on the control's Name instead. A handler that recognises
 * nothing leaves SectionId as it found it, unless it assigns a default or an empty string itself.
 */
namespace JaldeMex.Automation.SoMachineBasic.MainApplication
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Linq;
    using System.Printing;
    using System.Reflection;
    using Microsoft.Practices.ServiceLocation;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
    using Business;
    using Business.Controllers.CommonView;
    using Business.Controllers.ModuleCommissioning.StartPageCommissioning;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport;
    using UI.Presenters.Main;
    using Registration.SeRegistration;
    using JaldeMex.Automation.SoMachineBasic.Registration.Helpers;
    using UI.DisplayModules.ModuleProgramTree.ViewModels;
    using CustomerSoftware.Pace.Shell.Controls;
    using Microsoft.Win32;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
    using System.Linq.Expressions;
    using Entities.Program;
    using UI.DisplayModules.ModulePropertiesTree.ViewModels;
    using UI.DisplayModules.ModuleDisplayPageList.ViewModels;
    using UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls;
    using Entities.PLCObjects.FunctionBlocks;
    using Business.Controllers.ModuleHardwareTree.ViewModel;
    using Catalog.ServicesCatalog;

    /// <summary>
    /// Main window to show.
    /// </summary>
    public partial class MainWindow : ShellWindow, IMainView, IStartPageCommissioningView, ICommonView
    {
        #region Constants

        /// <summary>
        /// Name of file containing all perspective about this view.
        /// </summary>
        private const string ViewLayoutFileName = "layouts.xml";

        /// <summary>
        /// File type separator.
        /// </summary>
        private const string FileTypeSeparator = "|";

        /// <summary>
        /// Properties Task id.
        /// </summary>
        private const string PropertiesTaskId = "propertiesTask";

        /// <summary>
        /// Program Task id.
        /// </summary>
        private const string ProgramTaskId = "programTask";

        /// <summary>
        /// Hardware Task id.
        /// </summary>
        private const string HardwareTaskId = "configureTask";

        /// <summary>
        /// Display Task id.
        /// </summary>
        private const string DisplayTaskId = "displayTask";

        /// <summary>
        /// Commissioning Task id.
        /// </summary>
        private const string CommissiningTask = "commissioningTask";

        /// <summary>
        /// Print widh.
        /// </summary>
        private const int PrintWidth = 1024;

        /// <summary>
        /// Height.
        /// </summary>
        private const int PrintHeight = 768;

        /// <summary>
        /// Print widh.
        /// </summary>
        private const int PrintSetupWidth = 1000;

        /// <summary>
        /// Height.
        /// </summary>
        private const int PrintSetupHeight = 600;

        #endregion

        #region Members

        /// <summary>
        /// Reference to main presenter.
        /// </summary>
        private readonly MainPresenter _mainPresenter;

        /// <summary>
        /// Background worker to silently refresh the registration status.
        /// </summary>
        private readonly EasyBackgroundWorker _workerRegistration;

        /// <remarks>Reference to the Catalogue service.</remarks>
        private readonly ICatalogueService _catalogueService;

        /// <summary>
        /// The gateway client call back.
        /// </summary>
        private GatewayDuplexCallBack _gatewayDuplexCallBack;

        #endregion

        /// <summary>
        /// Method for linking help with F1 key.
        /// </summary>
        private void BindHelp()
        {
            // Link F1 to help.
            HelpSubscriptionHelper.SubscribeF1ToHelp(this);
            // Each registration pairs a control type with the handler that resolves its section.
            // The handler gets the control itself as sender, so it tests or casts sender back to
            // the registered type before reading its DataContext or Name.
            HelpSubscriptionHelper.RegisterType(typeof(ListBoxItem), ListBoxTarget);
            HelpSubscriptionHelper.RegisterType(typeof(TreeViewItem), TreeViewTarget);
            HelpSubscriptionHelper.RegisterType(typeof(ListViewItem), ListViewTarget);
            // Rectangles are handled only when their DataContext is a task view model;
            // RectangleTarget sets nothing for any other rectangle.
            HelpSubscriptionHelper.RegisterType(typeof(System.Windows.Shapes.Rectangle), RectangleTarget);
            HelpSubscriptionHelper.RegisterType(typeof(AccordionItem), AccordionTarget);
            // The two ladder control types get their own handlers because their help depends on
            // the element type held by the bound view model, not on the control class.
            HelpSubscriptionHelper.RegisterType(typeof(CustomLadderFunctionBlock), LadderFunctionBlockTarget);
            HelpSubscriptionHelper.RegisterType(typeof(CustomLadderContactOrCoil), LadderContactOrCoilTarget);
        }

        /// <summary>
        /// Handling Help event for Task list.
        /// </summary>
        /// <param name="sender">list box item.</param>
        /// <param name="e">help event.</param>
        private void TreeViewTarget(object sender, HelpSectionEventArgs e)
        {
            // Senders of any other type are ignored and SectionId is left unchanged.
            if (sender is TreeViewItem)
            {
                // The tree kind is recognised from the bound view model rather than from the
                // TreeViewItem, because the same item class is shared by all five trees.
                var item = ((TreeViewItem)sender).DataContext;
                
                // The type tests run in order and the first match decides. A DataContext that
                // matches none of the five view model types leaves SectionId unchanged.
                if (item is PropertiesTreeItemViewModel)
                {
                    e.SectionId = GetHelpSectionForPropertiesTree((PropertiesTreeItemViewModel)item);
                }
                else if (item is HardwareTreeItemViewModel)
                {
                    e.SectionId = GetHelpSectionForHardwareTree((HardwareTreeItemViewModel)item);
                }
                else if (item is UI.DisplayModules.SystemSettings.SystemSettingsTreeItemViewModel)
                {
                    // System settings items are mapped from their Type enum by
                    // GetHelpSectionForSystemSettingsTree below, which yields an empty string for
                    // unknown categories.
                    e.SectionId = GetHelpSectionForSystemSettingsTree((UI.DisplayModules.SystemSettings.SystemSettingsTreeItemViewModel)item);
                }
                else if (item is UI.DisplayModules.ModuleCommissioningTree.ViewModels.CommissioningTreeItemViewModel)
                {
                    e.SectionId = GetHelpSectionForCommissioningTree((UI.DisplayModules.ModuleCommissioningTree.ViewModels.CommissioningTreeItemViewModel)item);
                }
                else if (item is DisplayTreeItemViewModel)
                {
                    e.SectionId = GetHelpSectionForDisplayTree((DisplayTreeItemViewModel)item);
                }
            }
        }
        
        /// <summary>
        /// Handling Help event for other than Panel from Task list.
        /// </summary>
        /// <param name="sender">list box item.</param>
        /// <param name="e">help event.</param>
        private void ListBoxTarget(object sender, HelpSectionEventArgs e)
        {
            if (sender is ListBoxItem)
            {
                var item = ((ListBoxItem)sender).DataContext;
                // A ListBoxItem may be either a task selector entry or a program tree entry. Any
                // other DataContext gets no section from this handler.
                if (item is CustomerSoftware.Pace.Shell.Controls.TaskSelector.ViewModel.TaskViewModel)
                {
                    e.SectionId = GetHelpSectionForApplicationTab((CustomerSoftware.Pace.Shell.Controls.TaskSelector.ViewModel.TaskViewModel)item);
                }
                else if (item is UI.DisplayModules.ModuleProgramTree.ViewModels.ProgramTreeItemViewModel)
                {
                    e.SectionId = GetHelpSectionForProgramTree((UI.DisplayModules.ModuleProgramTree.ViewModels.ProgramTreeItemViewModel)item);
                }
            }
        }

        /// <summary>
        /// Handling Help event for library.
        /// </summary>
        /// <param name="sender">List view item.</param>
        /// <param name="e">help event.</param>
        private void ListViewTarget(object sender, HelpSectionEventArgs e)
        {
            if (sender is ListViewItem)
            {
                var item = ((ListViewItem)sender).DataContext;
                // For catalogue entries no mapping table is used: the section id is the item's
                // Reference value as it stands.
                if (item is JaldeMex.Automation.SoMachineBasic.Catalog.DisplayCatalog.ViewModel.CatalogItemViewModel)
                {
                    e.SectionId = ((JaldeMex.Automation.SoMachineBasic.Catalog.DisplayCatalog.ViewModel.CatalogItemViewModel)item).Reference;
                }
            }
        }

        /// <summary>
        /// Handling Help event for the rectangles of the task selector tabs.
        /// </summary>
        /// <param name="sender">Rectangle.</param>
        /// <param name="e">help event.</param>
        private void RectangleTarget(object sender, HelpSectionEventArgs e)
        {
            // The as-cast plus null test covers both a wrong sender type and a null sender. The
            // DataContext test then limits the handler to task selector tabs.
            var rectangle = sender as System.Windows.Shapes.Rectangle;
            if (rectangle != null && rectangle.DataContext is CustomerSoftware.Pace.Shell.Controls.TaskSelector.ViewModel.TaskViewModel)
            {
                e.SectionId = GetHelpSectionForApplicationTab((CustomerSoftware.Pace.Shell.Controls.TaskSelector.ViewModel.TaskViewModel)rectangle.DataContext);
            }
        }

        /// <summary>
        /// Handling Help event for Catalogue.
        /// </summary>
        /// <param name="sender">Catalogue Common Object.</param>
        /// <param name="e">help event.</param>
        private void AccordionTarget(object sender, HelpSectionEventArgs e)
        {
            // Catalogue accordion sections are told apart only by the control's Name, so renaming
            // an accordion item in the XAML changes which help section it opens.
            var item = sender as AccordionItem;
            if (item != null)
            {
                // Each test is a substring match, and String.Contains is ordinal and
                // case-sensitive, so "m221" would not match. The order decides overlaps: a name
                // containing both "M221" and "TM3D" gets CatalogueM221 because that test comes
                // first.
                if (item.Name.Contains("M221"))
                {
                    e.SectionId = "CatalogueM221";
                }
                else if (item.Name.Contains("TM3A"))
                {
                    e.SectionId = "CatalogueTM3A";
                }
                else if (item.Name.Contains("TM3D"))
                {
                    e.SectionId = "CatalogueTM3D";
                }
                else if (item.Name.Contains("TM2A"))
                {
                    e.SectionId = "CatalogueTM2A";
                }
                else if (item.Name.Contains("TM2D"))
                {
                    e.SectionId = "CatalogueTM2D";
                }
                else if (item.Name.Contains("TM3E"))
                {
                    e.SectionId = "CatalogueTM3E";
                }
                else if (item.Name.Contains("TMC"))
                {
                    // Any name containing "TMC" maps to the section id CatalogueTMC2, not to one
                    // named after the bare fragment.
                    e.SectionId = "CatalogueTMC2";
                }
                else
                {
                    // Unlike the other handlers, an unmatched accordion item explicitly clears
                    // SectionId to an empty string instead of leaving an earlier value in place.
                    e.SectionId = string.Empty;
                }
            }
        }

        /// <summary>
        /// Handling Help event for Ladder Functional Block.
        /// </summary>
        /// <param name="sender">List view item.</param>
        /// <param name="e">help event.</param>
        private void LadderFunctionBlockTarget(object sender, HelpSectionEventArgs e)
        {
            var item = sender as CustomLadderFunctionBlock;
            if (item != null)
            {
                // The element type is read from the view model's Entity. A DataContext of any
                // other type means no section is set.
                var parentItem = item.DataContext as Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels.LadderFunctionBlockViewModel;

                if (parentItem != null)
                {
                    // First attempt, used only for element types the factory reports as function
                    // blocks: look for a public static field on HelpSubscriptionHelper whose name
                    // is "LadderElement" followed by the element type. For example, an element
                    // type that formats as Timer gives the field name "LadderElementTimer", with
                    // no underscore, unlike the ids in the switch below.
                    if (FunctionBlockFactoryManager.Instance.IsFunctionBlock(parentItem.Entity.ElementType))
                    {
                        var help = string.Format(CultureInfo.InvariantCulture, "LadderElement{0}", parentItem.Entity.ElementType);
                        // FlattenHierarchy lets the search also find public static fields declared
                        // on base classes of HelpSubscriptionHelper. GetRawConstantValue works
                        // only on const fields and throws InvalidOperationException for an
                        // ordinary static field, so the field that matches must be a constant.
                        var reflectionResult = typeof(HelpSubscriptionHelper).GetField(help, System.Reflection.BindingFlags.FlattenHierarchy | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                        // A null result means no constant exists for this element type, and
                        // SectionId is left as it was.
                        if (reflectionResult != null)
                        {
                            e.SectionId = reflectionResult.GetRawConstantValue().ToString();
                        }
                    }

                    // If a non-empty id is present here, it wins and the switch below is skipped.
                    // The test reads whatever SectionId holds, so an id already in the event args
                    // on entry also causes the early return.
                    if (!string.IsNullOrEmpty(e.SectionId))
                    {
                        return;
                    }

                    // Fallback for built-in ladder blocks, each mapped to a fixed section id. Any
                    // other element type, including a function block with no matching constant,
                    // falls to the generic LadderElement_FunctionBlock section.
                    switch (parentItem.Entity.ElementType)
                    {
                        case ProgramElementTypes.Counter:
                            e.SectionId = "LadderElement_Counter";
                            break;
                        case ProgramElementTypes.Register:
                            e.SectionId = "LadderElement_Register";
                            break;
                        case ProgramElementTypes.ShiftBitRegister:
                            e.SectionId = "LadderElement_ShiftBitRegister";
                            break;
                        case ProgramElementTypes.StepCounter:
                            e.SectionId = "LadderElement_StepCounter";
                            break;
                        case ProgramElementTypes.FastCounter:
                            e.SectionId = "LadderElement_FastCounter";
                            break;
                        case ProgramElementTypes.HighSpeedCounter:
                            e.SectionId = "LadderElement_HighSpeedCounter";
                            break;
                        case ProgramElementTypes.Drum:
                            e.SectionId = "LadderElement_Drum";
                            break;
                        case ProgramElementTypes.Pulse:
                            e.SectionId = "LadderElement_Pulse";
                            break;
                        case ProgramElementTypes.ModulationPulse:
                            e.SectionId = "LadderElement_ModulationPulse";
                            break;
                        case ProgramElementTypes.Message:
                            e.SectionId = "LadderElement_Message";
                            break;
                        case ProgramElementTypes.Timer:
                            e.SectionId = "LadderElement_Timer";
                            break;
                        case ProgramElementTypes.FrequencyGenerator:
                            e.SectionId = "LadderElement_FrequencyGenerator";
                            break;
                        default:
                            e.SectionId = "LadderElement_FunctionBlock";
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Handling Help event for Ladder contacts and coils.
        /// </summary>
        /// <param name="sender">List view item.</param>
        /// <param name="e">help event.</param>
        private void LadderContactOrCoilTarget(object sender, HelpSectionEventArgs e)
        {
            var item = sender as CustomLadderContactOrCoil;
            if (item != null)
            {
                // Contacts and coils bind to LadderElementViewModel, and the element type is read
                // straight from the view model rather than through an Entity as it is for function
                // blocks.
                var parentItem = item.DataContext as Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels.LadderElementViewModel;

                if (parentItem != null)
                {
                    // Variants share one section per family: all four coil kinds open
                    // LadderButton_Coil, all four contact kinds open LadderButton_Contact, and
                    // both Grafcet step kinds open LadderButton_GrafcetStep. Anything else gets
                    // the generic LadderElement_ContactOrCoil.
                    switch (parentItem.ElementType)
                    {
                        case ProgramElementTypes.EnabledCoil:
                        case ProgramElementTypes.DisabledCoil:
                        case ProgramElementTypes.NegEdgeCoil:
                        case ProgramElementTypes.PosEdgeCoil:
                            e.SectionId = "LadderButton_Coil";
                            break;
                        case ProgramElementTypes.NormallyClosedContact:
                        case ProgramElementTypes.NormallyOpenedContact:
                        case ProgramElementTypes.FallingEdgeContact:
                        case ProgramElementTypes.RisingEdgeContact:
                            e.SectionId = "LadderButton_Contact";
                            break;
                        case ProgramElementTypes.ParentGrafcetStep:
                        case ProgramElementTypes.GrafcetStep:
                            e.SectionId = "LadderButton_GrafcetStep";
                            break;
                        default:
                            e.SectionId = "LadderElement_ContactOrCoil";
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Handling Help event for controls.
        /// </summary>
        /// <param name="sender">Control.</param>
        /// <param name="e">help event.</param>
        private void ControlTarget(object sender, HelpSectionEventArgs e)
        {
            // Any FrameworkElement qualifies, so this handler is not tied to one control class.
            // The id comes wholly from ReportPreviewPresenter.GetSectionId for that element.
            var item = sender as FrameworkElement;
            if (item != null)
            {
                e.SectionId = ReportPreviewPresenter.GetSectionId(item);
            }
        }

        /// <summary>
        /// Return the Help tag for the system settings.
        /// </summary>
        /// <param name="systemSettingsTreeItemViewModel">the system settings</param>
        /// <returns>the matching help tag for the category</returns>
        private string GetHelpSectionForSystemSettingsTree(UI.DisplayModules.SystemSettings.SystemSettingsTreeItemViewModel systemSettingsTreeItemViewModel)
        {
            // Each known settings category maps to a fixed help tag. An unknown category returns
            // an empty string, never null, so the caller always writes a string into SectionId.
            switch (systemSettingsTreeItemViewModel.Type)
            {
                case UI.DisplayModules.SystemSettings.SystemSettingsTreeItemType.Configuration:
                    return "ConfigurationSetting";
                case UI.DisplayModules.SystemSettings.SystemSettingsTreeItemType.General:
                    return "GeneralSetting";
                case UI.DisplayModules.SystemSettings.SystemSettingsTreeItemType.LadderEditor:
                    return "LadderEditorSetting";
                default:
                    return string.Empty;
            }
        }
    }
}
