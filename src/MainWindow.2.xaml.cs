/*
 * Maps the item selected in one of four navigation trees (hardware, program, properties,
 * commissioning) to the name of a help section, returned as a string key. Each method switches on
 * the item's Type value and returns a fixed key, a device reference, or a key built by
 * HelpSubscriptionHelper from a parent device's reference. The program, properties and
 * commissioning lookups use only the item's Type, while the hardware lookup also reads the
 * window's _mainPresenter.CurrentProject and queries _catalogueService. The Cpu and Extension
 * cases therefore need a loaded project with a hardware configuration and PLC before they are
 * called. A Type that no case handles produces string.Empty rather than an exception.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.StartPageCommissioning;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Commissioning;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Properties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioningTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModulePropertiesTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;
using JaldeMex.CustomerSoftware.Pace.Shell.Controls;

namespace JaldeMex.Automation.SoMachineBasic.MainApplication
{
    /// <summary>
    /// Definition of teh Main Window
    /// </summary>
    public partial class MainWindow : ShellWindow, IMainView, IStartPageCommissioningView, ICommonView
    {
        #region Help management
        /// <summary>
        /// Resolves a hardware tree node to a help key in one of three ways: a fixed key such as
        /// "Ethernet", the reference string of a device, or a section that HelpSubscriptionHelper
        /// derives from the reference of a parent or grandparent device. The node must not be null.
        /// For channel types, Parent.HardwareDeviceViewModel.DeviceObject is dereferenced once the
        /// parent's type matches, so matching parents must carry a device object. For Cpu and
        /// Extension, CurrentProject.HardwareConfiguration.Plc is read without null checks.
        /// </summary>
        private string GetHelpSectionForHardwareTree(Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree.ViewModel.HardwareTreeItemViewModel hardwareTreeItemViewModel)
        {
            // Types not matched here fall to the default branch at the end and yield string.Empty.
            switch (hardwareTreeItemViewModel.Type)
            {
                case ModuleHardwareTreeItemType.Cpu:
                    // The catalogue is queried with the project's configured CPU reference, not
                    // with the node's own device. Because of that, the answer depends only on the
                    // project. A CPU that is not Xintu uses its own reference as the help key, for
                    // example a reference "R" returns "R". A Xintu CPU falls back to the generic
                    // "Hardware" section.
                    if (!_catalogueService.GetCatalogueItem(_mainPresenter.CurrentProject.HardwareConfiguration.Plc.Cpu.Reference).IsXintuCpu())
                    {
                        return _mainPresenter.CurrentProject.HardwareConfiguration.Plc.Cpu.Reference;
                    }
                    return "Hardware";

                // The selected node's reference is matched against each configured extension with
                // equality, so an extension "ABC" listed earlier does not take the help of a
                // selected "ABC-01".
                case ModuleHardwareTreeItemType.Extension:
                    
                // Only references present in Plc.Extensions are accepted. Since the returned value
                // equals the node's own reference, a node whose reference is "E1" returns "E1"
                // when "E1" is configured.
                foreach (var extension in _mainPresenter.CurrentProject.HardwareConfiguration.Plc.Extensions)
                {
                    if (hardwareTreeItemViewModel.HardwareDeviceViewModel.DeviceObject.Reference == extension.Reference)
                    {
                        return extension.Reference;
                    }
                }

                // Reached when no configured extension has the selected node's reference, including
                // when Extensions is empty.
                return "Hardware";
                case ModuleHardwareTreeItemType.AnalogOutputChannel:
                    // A channel without a parent skips every check and gets
                    // "HardwareAnalogOutput". The same happens when the parent is an extension
                    // that is neither TM2 nor TM3, or when the parent is of any other type.
                    if (hardwareTreeItemViewModel.Parent != null)
                    {
                        // TM2 is tested before TM3, so a catalogue item that reported both would
                        // take the TM2 branch. TM2 modules get a per-reference section from the
                        // helper, while all TM3 modules share one fixed section.
                        if (hardwareTreeItemViewModel.Parent.Type == ModuleHardwareTreeItemType.Extension)
                        {
                            var parent = _catalogueService.GetCatalogueItem(hardwareTreeItemViewModel.Parent.HardwareDeviceViewModel.DeviceObject.Reference);
                            if (parent.IsTM2())
                            {
                                return HelpSubscriptionHelper.GetTmHelpSection(hardwareTreeItemViewModel.Parent.HardwareDeviceViewModel.DeviceObject.Reference);
                            }
                            if (parent.IsTM3())
                            {
                                return "HardwareTm3AnalogOutputSection";
                            }
                        }
                        else if (hardwareTreeItemViewModel.Parent.Type == ModuleHardwareTreeItemType.Cartridge || hardwareTreeItemViewModel.Parent.Type == ModuleHardwareTreeItemType.ClipCartridgeItem)
                        {
                            return HelpSubscriptionHelper.GetCartridgeSection(hardwareTreeItemViewModel.Parent.HardwareDeviceViewModel.DeviceObject.Reference);
                        }
                    }
                    return "HardwareAnalogOutput";

                // The three input-like types share one rule. Only an extension parent is
                // inspected, so an input under a cartridge gets the generic "HardwareAnalogInput"
                // key.
                case ModuleHardwareTreeItemType.AnalogInputChannel:
                case ModuleHardwareTreeItemType.HssInput:
                case ModuleHardwareTreeItemType.PulseIn:
                    // The && short-circuits, so Parent.Type is read only when Parent is not null.
                    if (hardwareTreeItemViewModel.Parent != null && hardwareTreeItemViewModel.Parent.Type == ModuleHardwareTreeItemType.Extension)
                    {
                        var parent = _catalogueService.GetCatalogueItem(hardwareTreeItemViewModel.Parent.HardwareDeviceViewModel.DeviceObject.Reference);
                        if (parent.IsTM2())
                        {
                            return HelpSubscriptionHelper.GetTmHelpSection(hardwareTreeItemViewModel.Parent.HardwareDeviceViewModel.DeviceObject.Reference);
                        }
                        if (parent.IsTM3())
                        {
                            return "HardwareTm3AnalogInputSection";
                        }
                    }
                    return "HardwareAnalogInput";

                // Unlike the analog cases, TM2 here maps to a fixed key instead of a
                // helper-derived one. The parent's reference only matters for deciding between TM2
                // and TM3.
                case ModuleHardwareTreeItemType.DiscreteInputChannel:
                    if (hardwareTreeItemViewModel.Parent != null && hardwareTreeItemViewModel.Parent.Type == ModuleHardwareTreeItemType.Extension)
                    {
                        var parent = _catalogueService.GetCatalogueItem(hardwareTreeItemViewModel.Parent.HardwareDeviceViewModel.DeviceObject.Reference);
                        if (parent.IsTM2())
                        {
                            return "HardwareTm2DiscretInputsSection";
                        }
                        if (parent.IsTM3())
                        {
                            return "HardwareTm3DiscretInputsSection";
                        }
                    }
                    return "HardwareDiscretInputs";

                // Mirrors the discrete input case with output keys. The fully qualified enum name
                // is the same ModuleHardwareTreeItemType used in the other cases.
                case ModuleHardwareTreeItemType.DiscreteOutputChannel:
                    if (hardwareTreeItemViewModel.Parent != null && hardwareTreeItemViewModel.Parent.Type == Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree.ModuleHardwareTreeItemType.Extension)
                    {
                        var parent = _catalogueService.GetCatalogueItem(hardwareTreeItemViewModel.Parent.HardwareDeviceViewModel.DeviceObject.Reference);
                        if (parent.IsTM2())
                        {
                            return "HardwareTm2DiscretOutputsSection";
                        }
                        if (parent.IsTM3())
                        {
                            return "HardwareTm3DiscretOutputsSection";
                        }
                    }
                    return "HardwareDiscretOutputs";

                // These types map to fixed keys with no inspection of parents or the project.
                case ModuleHardwareTreeItemType.Ethernet:
                    return "Ethernet";
                
                case ModuleHardwareTreeItemType.EthernetIp:
                    return "EthernetIp";
                
                case ModuleHardwareTreeItemType.HighSpeedCounter:
                    return "HardwareHighSeedCounter";
                
                case ModuleHardwareTreeItemType.AnalogInputValues:
                    return "ConsumptionInfos";
                
                case ModuleHardwareTreeItemType.SerialLine:
                    // A serial line is resolved through its grandparent, not its parent. Both
                    // levels are null-checked first, so Parent.Parent is only read when it exists.
                    // A grandparent that is a cartridge or clip cartridge yields that cartridge's
                    // section, and anything else yields "Modbus".
                    if (hardwareTreeItemViewModel.Parent != null && hardwareTreeItemViewModel.Parent.Parent != null)
                    {
                        if (hardwareTreeItemViewModel.Parent.Parent.Type == ModuleHardwareTreeItemType.Cartridge || hardwareTreeItemViewModel.Parent.Parent.Type == ModuleHardwareTreeItemType.ClipCartridgeItem)
                        {
                            return HelpSubscriptionHelper.GetCartridgeSection(hardwareTreeItemViewModel.Parent.Parent.HardwareDeviceViewModel.DeviceObject.Reference);
                        }
                    }
                    return "Modbus";
                case ModuleHardwareTreeItemType.PulseOut:
                    return "HardwarePulseTrainOutput";

                // A serial port looks one level up, unlike the serial line case above. A port
                // directly under a cartridge gets the cartridge's section, and otherwise gets
                // "SerialLine".
                case ModuleHardwareTreeItemType.SerialPort:
                    if (hardwareTreeItemViewModel.Parent != null)
                    {
                        if (hardwareTreeItemViewModel.Parent.Type == ModuleHardwareTreeItemType.Cartridge || hardwareTreeItemViewModel.Parent.Type == ModuleHardwareTreeItemType.ClipCartridgeItem)
                        {
                            return HelpSubscriptionHelper.GetCartridgeSection(hardwareTreeItemViewModel.Parent.HardwareDeviceViewModel.DeviceObject.Reference);
                        }
                    }
                    return "SerialLine";

                // A cartridge node uses its own device reference as the key, with no catalogue
                // lookup. The Cpu case, by contrast, queries the catalogue before choosing.
                case ModuleHardwareTreeItemType.Cartridge:
                case ModuleHardwareTreeItemType.ClipCartridgeItem:
                    return hardwareTreeItemViewModel.HardwareDeviceViewModel.DeviceObject.Reference;
                
                // A visualization device outside a cartridge returns an empty string, not a generic
                // section. This differs from PulseOut, which always maps to a fixed section.
                case ModuleHardwareTreeItemType.VisualizationDevice:
                                    if (hardwareTreeItemViewModel.Parent != null)
                                    {
                                        if (hardwareTreeItemViewModel.Parent.Type == ModuleHardwareTreeItemType.Cartridge || hardwareTreeItemViewModel.Parent.Type == ModuleHardwareTreeItemType.ClipCartridgeItem)
                                        {
                                            return HelpSubscriptionHelper.GetCartridgeSection(hardwareTreeItemViewModel.Parent.HardwareDeviceViewModel.DeviceObject.Reference);
                                        }
                                    }
                                    return string.Empty;
                // Any hardware type without a case, including ones added to the enum later,
                // returns string.Empty.
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// Get the help section corresponding to the input type of program tree
        /// </summary>
        /// <param name="programTreeItemViewModel">The input program tree item</param>
        /// <returns>The corresponding help section</returns>
        private string GetHelpSectionForProgramTree(ProgramTreeItemViewModel programTreeItemViewModel)
        {
            // This is a pure lookup on Type with no access to the project, the catalogue or the
            // node's parents. The same node type therefore always yields the same key. Several
            // types share a key where they are grouped under one return.
            switch (programTreeItemViewModel.Type)
            {
                case ProgramTreeItemType.Event:
                    return "Event";
                    
                case ProgramTreeItemType.TaskFree:
                    return "TaskFree";
                    
                case ProgramTreeItemType.Behavior:
                    return "Behavior";
                    
                case ProgramTreeItemType.FastTask:
                    return "FastTask";
                    
                case ProgramTreeItemType.MasterTask:
                    return "MasterTask";
                    
                case ProgramTreeItemType.AnalogOutput:
                    return "ProgramAnalogOutput";

                case ProgramTreeItemType.AnalogInput:
                    return "ProgramAnalogInput";

                case ProgramTreeItemType.DigitalInput:
                    return "ProgramDigitalInput";

                case ProgramTreeItemType.DigitalOutput:
                    return "ProgramDigitalOutput";
                    
                // The three block directions share a single help section.
                case ProgramTreeItemType.BlockIn:
                case ProgramTreeItemType.BlockInOut:
                case ProgramTreeItemType.BlockOut:
                    return "ConstantObject";

                case ProgramTreeItemType.Counter:
                    return "Counter";
                 case ProgramTreeItemType.CrossRef:
                    return "CrossReferences";
                    
                case ProgramTreeItemType.DebugInformation:
                    return "ProgramDebug";
                    
                case ProgramTreeItemType.Drum:
                    return "Drum";
                    
                case ProgramTreeItemType.FastCounter:
                    return "FastCounter";
                    
                case ProgramTreeItemType.FastCounterEthernet:
                    return "ProgramHighSeedCounterSection";
                case ProgramTreeItemType.FlagBit:
                    return "MemoryBit";

                // Byte, word and generic flags share "MemoryObject", while FlagBit has its own
                // "MemoryBit" key.
                case ProgramTreeItemType.FlagByte:
                case ProgramTreeItemType.FlagWord:
                case ProgramTreeItemType.Flag:
                    return "MemoryObject";

                case ProgramTreeItemType.Msg:
                    return "Msg";
                    
                case ProgramTreeItemType.Pid:
                    return "Pid";
                    
                case ProgramTreeItemType.PulseTrainOutput:
                    return "ProgramPulseTrainOutputSection";
                    
                case ProgramTreeItemType.Register:
                    return "Register";
                    
                case ProgramTreeItemType.ScheduleBlock:
                    return "ScheduleBlock";
                    
                case ProgramTreeItemType.ShiftBitRegister:
                    return "ShiftBitRegister";
                    
                case ProgramTreeItemType.StepCounter:
                    return "StepCounter";
                    
                case ProgramTreeItemType.SymbolList:
                    return "SymbolList";
                    
                case ProgramTreeItemType.SystemBit:
                    return "SystemBit";
                    
                case ProgramTreeItemType.SystemWord:
                    return "SystemWord";
                    
                case ProgramTreeItemType.StatusInput:
                    return "InputStatus";

                case ProgramTreeItemType.StatusOutput:
                    return "OutputStatus";

                case ProgramTreeItemType.Timer:
                    return "Timer";
                // Both watch list item types resolve to the same section.
                case ProgramTreeItemType.WatchList1:
                case ProgramTreeItemType.WatchListExec1:
                    return "WatchList";
                
                // Each motion configuration type maps to its own key. The key strings do not
                // always repeat the enum name, so an entry should be checked against the help
                // content rather than inferred from its case label.
                case ProgramTreeItemType.MotionTaskTableConfiguration:
                    return "MotionTaskTablesConfiguration";

                case ProgramTreeItemType.McMtPtoPowerConfiguration:
                    return "McMotionTaskPtoConfiguration";

                case ProgramTreeItemType.McPowerConfiguration:
                    return "McPowerPtoConfiguration";

                case ProgramTreeItemType.McMoveRelativeConfiguration:
                    return "McMoveRelativePtoConfiguration";

                case ProgramTreeItemType.McMoveVelocityConfiguration:
                    return "McMoveVelocityPtoConfiguration";

                case ProgramTreeItemType.McMoveAbsoluteConfiguration:
                    return "McMoveAbsolutePtoConfiguration";

                case ProgramTreeItemType.McHomeConfiguration:
                    return "McHomePtoConfiguration";

                case ProgramTreeItemType.McSetPositionConfiguration:
                    return "McSetPositionPtoConfiguration";

                case ProgramTreeItemType.McStopConfiguration:
                    return "McStopPtoConfiguration";

                case ProgramTreeItemType.McHaltConfiguration:
                    return "McHaltPtoConfiguration";

                case ProgramTreeItemType.McReadActualVelocityConfiguration:
                    return "McReadActualVelocityPtoConfiguration";

                case ProgramTreeItemType.McReadActualPositionConfiguration:
                    return "McReadActualPositionPtoConfiguration";

                // These two keys are returned as written. The state case maps to
                // "McReadStsPtoConfiguration" and the status case maps to
                // "McReadMotionStatePtoConfiguration".
                case ProgramTreeItemType.McReadMotionStateConfiguration:
                    return "McReadStsPtoConfiguration";

                case ProgramTreeItemType.McReadMotionStatusConfiguration:
                    return "McReadMotionStatePtoConfiguration";

                case ProgramTreeItemType.McReadAxisErrorConfiguration:
                    return "McReadAxisErrorPtoConfiguration";

                case ProgramTreeItemType.McResetConfiguration:
                    return "McResetPtoConfiguration";

                case ProgramTreeItemType.McTouchProbeConfiguration:
                    return "McTouchProbePtoConfiguration";

                case ProgramTreeItemType.McAbortTriggerConfiguration:
                    return "McAbortTriggerPtoConfiguration";

                case ProgramTreeItemType.McReadParameterConfiguration:
                    return "McReadParameterPtoConfiguration";

                case ProgramTreeItemType.McWriteParameterConfiguration:
                    return "McWriteParameterPtoConfiguration";

                case ProgramTreeItemType.ReadVarBasicConfiguration:
                    return "ReadVarBasicConfiguration";

                case ProgramTreeItemType.WriteVarBasicConfiguration:
                    return "WriteVarBasicConfiguration";

                case ProgramTreeItemType.WriteReadVarBasicConfiguration:
                    return "WriteReadVarBasicConfiguration";

                case ProgramTreeItemType.SendRecvMsgBasicConfiguration:
                    return "SendRecvMsgBasicConfiguration";

                case ProgramTreeItemType.SendRecvSMSConfiguration:
                    return "SendRecvSMSConfiguration";
                    
                case ProgramTreeItemType.InputAssemblyIo:
                    return "InputAssemblySection";
                    
                case ProgramTreeItemType.OutputAssemblyIo:
                    return "OutputAssemblySection";
                    
                case ProgramTreeItemType.InputRegisterIo:
                    return "InputRegisterSection";

                case ProgramTreeItemType.OutputRegisterIo:
                    return "OutputRegisterSection";

                // The four I/O object item types share the "ProgramIoObjects" section.
                case ProgramTreeItemType.CartridgeIo:
                case ProgramTreeItemType.EanIo:
                case ProgramTreeItemType.ExtensionIo:
                case ProgramTreeItemType.ModuleIo:
                    return "ProgramIoObjects";

                case ProgramTreeItemType.IlLadderPou:
                    return "IlLadderPouSection";
                    
                case ProgramTreeItemType.Ladder:
                    return "IlLadderRungSection";

                case ProgramTreeItemType.GrafcetPou:
                    return "GrafcetPouSection";
                    
                case ProgramTreeItemType.GrafcetStepPou:
                    return "GrafcetStepPouSection";

                case ProgramTreeItemType.GrafcetTransitions:
                    return "GrafcetTransitionsSection";
                    
                case ProgramTreeItemType.GrafcetTransitionRung:
                    return "GrafcetTransitionRungSection";

                // Program tree types without a case, such as folder-like nodes, return
                // string.Empty.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Get the help section corresponding to the input type of properties tree
        /// </summary>
        /// <param name="propertiesTreeItemViewModel">The input properties tree item</param>
        /// <returns>The corresponding help section</returns>
        private string GetHelpSectionForPropertiesTree(Automation.SoMachineBasic.UI.DisplayModules.ModulePropertiesTree.ViewModels.PropertiesTreeItemViewModel propertiesTreeItemViewModel)
        {
            // This lookup uses only Type, so the tree item's other data never affects the result.
            // Note that Product maps to "Company", not to a product-named key.
            switch (propertiesTreeItemViewModel.Type)
            {
                case Automation.SoMachineBasic.UI.DisplayModules.Events.Properties.PropertiesTreeItemType.PropertyApplicationProtection:
                    return "ApplicationProtection";
                    
                case Automation.SoMachineBasic.UI.DisplayModules.Events.Properties.PropertiesTreeItemType.Product:
                    return "Company";

                case Automation.SoMachineBasic.UI.DisplayModules.Events.Properties.PropertiesTreeItemType.ProjetInformation:
                    return "ProjetInformation";
                    
                case Automation.SoMachineBasic.UI.DisplayModules.Events.Properties.PropertiesTreeItemType.PropertyProjectProtectionSettings:
                    return "ProjetProtection";
                    
                case Automation.SoMachineBasic.UI.DisplayModules.Events.Properties.PropertiesTreeItemType.StartPage:
                    return "FrontPage";

                // Property pages without a case return string.Empty.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Get the help section corresponding to the input type of commisioning tree
        /// </summary>
        /// <param name="commissioningTreeItemViewModel">The input commissioning tree item</param>
        /// <returns>The corresponding help section</returns>
        private string GetHelpSectionForCommissioningTree(Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioningTree.ViewModels.CommissioningTreeItemViewModel commissioningTreeItemViewModel)
        {
            // This lookup also uses only Type and covers five commissioning items. Any other
            // commissioning item returns string.Empty.
            switch (commissioningTreeItemViewModel.Type)
            {
                case Automation.SoMachineBasic.UI.DisplayModules.Events.Commissioning.CommissioningTreeItemType.Mm:
                    return "MemoryManagement";

                case Automation.SoMachineBasic.UI.DisplayModules.Events.Commissioning.CommissioningTreeItemType.RtClock:
                    return "RtcTime";

                case Automation.SoMachineBasic.UI.DisplayModules.Events.Commissioning.CommissioningTreeItemType.Verify:
                    return "CheckPlc";

                case Automation.SoMachineBasic.UI.DisplayModules.Events.Commissioning.CommissioningTreeItemType.SpConnect:
                    return "SPConnect";

                case Automation.SoMachineBasic.UI.DisplayModules.Events.Commissioning.CommissioningTreeItemType.CtrlVerUp:
                    return "ControllerUpdate";
                
                // An empty key here means no specific section is offered for the selected
                // commissioning item.
                default:
                    return string.Empty;
            }
        }
        #endregion
    }
}
