/*
 * Lists intercom call actions as single bits, so several can be combined in one value and tested
 * with HasFlag.
 */
using System;

namespace IXLAVO.Integriti.Integration.Interface.InterfaceTypes
{
    [Flags]
    public enum IntercomCommand
    {
        None = 0,
        CreateCall = 1,
        AnswerCall = 2,
        EndCall = 4,
        ForwardCall = 8,
        HoldCall = 16, // 0x00000010
        Volume = 32, // 0x00000020
        DoorRelay = 64, // 0x00000040
        SimulateButtonPress = 128, // 0x00000080
    }
}
