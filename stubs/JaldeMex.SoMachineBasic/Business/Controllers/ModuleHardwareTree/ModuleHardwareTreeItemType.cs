// Stand-in for the rest of the application: ModuleHardwareTreeItemType.
namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree
{
    public enum ModuleHardwareTreeItemType
    {
        None,
        Cpu,
        Extension,
        Cartridge,
        ClipCartridgeItem,
        CartridgeHeader,
        DiscreteInputChannel,
        DiscreteOutputChannel,
        AnalogInputChannel,
        AnalogOutputChannel,
        AnalogInputValues,
        AnalogOutputValues,
        HssInput,
        PulseIn,
        PulseOut,
        HighSpeedCounter,
        Ethernet,
        EthernetIp,
        SerialLine,
        SerialPort,
        Tm3Bus,
        Tm3BusSeparator,
        Device,
        DeviceSubChild,
        VisualizationDevice,
        VisualizationDeviceSubChild,
        IoScannerRoot,
        IoScannerChild,
        SeparatorIoScanner
    }
}
