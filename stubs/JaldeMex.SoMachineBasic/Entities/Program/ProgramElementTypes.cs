// Stand-in for the rest of the application: the kinds of ladder program elements.
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    public enum ProgramElementTypes
    {
        NormallyOpenedContact,
        NormallyClosedContact,
        RisingEdgeContact,
        FallingEdgeContact,
        EnabledCoil,
        DisabledCoil,
        PosEdgeCoil,
        NegEdgeCoil,
        GrafcetStep,
        ParentGrafcetStep,
        Timer,
        Counter,
        Register,
        ShiftBitRegister,
        StepCounter,
        FastCounter,
        HighSpeedCounter,
        Drum,
        Pulse,
        ModulationPulse,
        Message,
        FrequencyGenerator
    }
}
