// Stand-in for the rest of the application: ProgramTreeItemType.
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program
{
    public enum ProgramTreeItemType
    {
        TaskSettings,
        ReportData,
        CrossRef,
        Trace,
        Event, TaskFree, Behavior, FastTask, MasterTask, AnalogOutput, AnalogInput, DigitalInput, DigitalOutput,
        BlockIn, BlockInOut, BlockOut, Counter, DebugInformation, Drum, FastCounter, FastCounterEthernet, FlagBit,
        FlagByte, FlagWord, Flag, Msg, Pid, PulseTrainOutput, Register, ScheduleBlock, ShiftBitRegister, StepCounter,
        SymbolList, SystemBit, SystemWord, StatusInput, StatusOutput, Timer, WatchList1, WatchListExec1,
        MotionTaskTableConfiguration, McMtPtoPowerConfiguration, McPowerConfiguration, McMoveRelativeConfiguration,
        McMoveVelocityConfiguration, McMoveAbsoluteConfiguration, McHomeConfiguration, McSetPositionConfiguration,
        McStopConfiguration, McHaltConfiguration, McReadActualVelocityConfiguration, McReadActualPositionConfiguration,
        McReadMotionStateConfiguration, McReadMotionStatusConfiguration, McReadAxisErrorConfiguration,
        McResetConfiguration, McTouchProbeConfiguration, McAbortTriggerConfiguration, McReadParameterConfiguration,
        McWriteParameterConfiguration, ReadVarBasicConfiguration, WriteVarBasicConfiguration,
        WriteReadVarBasicConfiguration, SendRecvMsgBasicConfiguration, SendRecvSMSConfiguration, InputAssemblyIo,
        OutputAssemblyIo, InputRegisterIo, OutputRegisterIo, CartridgeIo, EanIo, ExtensionIo, ModuleIo, IlLadderPou,
        Ladder, GrafcetPou, GrafcetStepPou, GrafcetTransitions, GrafcetTransitionRung
    }
}
