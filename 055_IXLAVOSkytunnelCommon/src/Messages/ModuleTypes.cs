using System;

namespace IXLAVO.Skytunnel.Common.Messages
{
    /// <summary>
    /// Values are list positions starting at 0, so insert new modules only at the end.
    /// </summary>
    public enum ModuleTypes
    {
        SLAM,           // Inception Z2 Zone expander - this is the only on with LAM as SLAMs (i.e. self LAMs) can call home - LAM's can't due to the lack of any blob on the LAMs
        ILAM,           // Inception Z4 Zone expander
        LCDTerminal,    // Inception LCD Terminal
        EliteX,         // 17500 ACC
        Prisma,         // 17501 ACC
        PrismaX,        // 17501X ACC
        ZoneExpander,   // 17510 A(B) module
        ParadoxRFExpander, // 17535P A module (RF Receiver)
        InovonicsRFExpander, // 17535I A module (RF Receiver)
        ZoneUnibusModule, // 17540 B module
        AuxUnibusModule, // 17541 5 Aux Outputs
        LiftUnibusModule, // 17542
        SIFERReader, // 17520 A module
        WiegandReader, // 17530 A module
        OSDPConverter,  // 17550 A module(OSDP Converter - Take 4 Wiegand Readers and allow communicating via a Single AS485 output)
        OSDPReader,      // 17510R A(B) module (4 Channel OSDP Reader)
        SIFERMobileAccessReader, // 17520DON B module
        DoorUnibusModule, // 17552
        EthernetBridge     // 17518 and 17518 GC ethernet bridge / Subcontroller (T4000 Expansion)
    }
}
