/*
 * Runs one upload to an emulated controller on its own background thread. StartProcessing prepares
 * the controller on the caller's thread: a full upload marks every record dirty, and otherwise the
 * no-sync flag is stored. ProcessPackets then sends the dirty records or flushes queued packets
 * through the given processor, hands it the packet to process and clears its PTS object. The flags
 * and references on the job are set before the worker starts and are read by it afterwards.
 * ConnectionStatus only holds a connection state, two connection counts and a message.
 */
using Emulator;
using IntegritiControllerEmulator;
using System.Threading;

namespace Emulator
{
    sealed class PacketUploadJob
    {
        bool m_doFullUpload;
        bool m_doNotSync;
        PacketToProcess m_packetToProcess;
        ControllerBase m_controller;

        public PacketUploadJob(PacketToProcess packetToProcess, ControllerBase controller)
        {
            // A full upload is the default, so a caller wanting a flush must set DoFullUpload to
            // false before StartProcessing.
            DoFullUpload = true;
            PacketToProcess = packetToProcess;
            Controller = controller;
        }

        public bool DoFullUpload { get => m_doFullUpload; set => m_doFullUpload = value; }
        public bool DoNotSync { get => m_doNotSync; set => m_doNotSync = value; }
        public IntegritiControllerEmulator.PacketToProcess PacketToProcess { get => m_packetToProcess; set => m_packetToProcess = value; }
        public ControllerBase Controller { get => m_controller; set => m_controller = value; }

        public void StartProcessing(IntegritiControllerEmulator.PacketProcessor processor, bool doNotSync)
        {
            //if we need to resync after giving access
            if (DoFullUpload)
            {
                // Marking happens before the thread starts, so SendDirtyRecordsUntyped on the
                // worker sees every record as dirty.
                Controller.MarkAllRecordsDirty();
            }
            else
            {
                // The doNotSync argument is only stored on the flush path; with a full upload it
                // is ignored and DoNotSync keeps its earlier value.
                DoNotSync = doNotSync;
            }

            Thread thread = new Thread(ProcessPackets)
            {
                Name = "Emulator PacketToProcess"
            };
            // The processor travels as the thread's state object, and the thread is never joined,
            // so StartProcessing returns at once.
            thread.Start(processor);
        }

        void ProcessPackets(object state)
        {
            // Any state that is not a PacketProcessor makes the worker exit without doing
            // anything.
            if (state is PacketProcessor)
            {
                PacketProcessor processor = state as PacketProcessor;
                {
                    if (DoFullUpload)
                    {
                        Controller.SendDirtyRecordsUntyped(processor);
                    }
                    else
                    {
                        Controller.FlushPackets(processor, DoNotSync);
                    }
                }

                // The read stream starts only after the records or flushed packets above have been
                // sent.
                processor.ProcessStartReadStream(PacketToProcess);
                processor.ClearPTSObject();
            }
        }
    }

    public sealed class ConnectionStatus
    {
        public enum ConnectionState
        {
            Disconnected,
            Connecting,
            Connected,
        }

        ConnectionState m_currentState; int m_currentConnections;
        string m_message; int m_todoConnections;

        public ConnectionStatus(ConnectionState state, int currentConnections, int todoConnections, string message)
        {
            CurrenState = state;
            CurrentConnections = currentConnections;
            Message = message;
            TodoConnections = todoConnections;
        }

        public ConnectionState CurrenState { get => m_currentState; set => m_currentState = value; }
        public int CurrentConnections { get => m_currentConnections; set => m_currentConnections = value; }
        public string Message { get => m_message; set => m_message = value; }
        public int TodoConnections { get => m_todoConnections; set => m_todoConnections = value; }
    }
}
