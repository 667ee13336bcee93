/*
 * Keeps a TCP link to a device and wraps every message in a frame of type byte, subtype byte,
 * payload and a closing 0xFF. Connect opens the socket, starts a background receive thread and
 * hooks the keep-alive timer, but Idle frames only go out once SendIdleInterval is set above zero.
 * The receive thread appends incoming chunks to mReceiveBytes and ParseBytes cuts out complete
 * frames, raising NewDataReceived or NewChallengeReceived on that thread. Each Send raises
 * NewDataSent on the calling or timer thread. Any socket failure stops the timer, closes the
 * client and raises ClientError instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Timers;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Timer = System.Timers.Timer;

namespace CommendPlugin 
{
    public class TcpIO
    {
        #region Constructor

        public TcpIO()
        {
        }

        #endregion

        #region Settings

        private string mServer = "";
        /// <summary>
        /// Default only; Connect overwrites it and Server with its arguments once the connection
        /// succeeds.
        /// </summary>
        private int mPort = 17000;

        public string Server
        {
            get { return mServer; }
            set { mServer = value; }
        }
        public int Port
        {
            get { return mPort; }
            set { mPort = value; }
        }

        public int SendIdleInterval
        {
            get { return (int)mIdleTimer.Interval; }
            // The timer's Interval must be positive, so it is clamped to at least 1 ms. The timer
            // only runs when the requested value is above zero, so setting 0 stops the
            // keep-alives. The receive thread, the timer and Disconnect all set it, so one at a time.
            set { lock( mIdleTimer ) { mIdleTimer.Interval = Math.Max( 1, value ); mIdleTimer.Enabled = value > 0; } }
        }

        public bool Connected
        {
            // A TcpIO that has not connected yet has no client.
            get { return mTcpClient != null && mTcpClient.Connected; }
        }

        #endregion

        #region MainMethods

        private Thread mClientReceiveThread;
		
		private TcpClient mTcpClient;

        /// <summary>
        /// Holds received bytes not yet parsed; only the receive thread appends to it and
        /// ParseBytes removes from it.
        /// </summary>
        private List<byte> mReceiveBytes = new List<byte>();

        /// <summary>
        /// Disconnect runs first so the previous receive thread and socket are stopped before a new
        /// TcpClient replaces them.
        /// </summary>
        public void Connect( string server, int port )
        {
            Disconnect();

            mTcpClient = new TcpClient();

            try
            {
                mTcpClient.Connect( server, port );

                // With a 1000 ms receive timeout, Receive returns TimedOut about once a second on
                // a quiet link, and the receive loop ignores that case.
                mTcpClient.Client.ReceiveTimeout = 1000;
                mTcpClient.Client.SendTimeout = 1000;

                Server = server;
                Port = port;

                mClientReceiveThread = new Thread( ReceiveDataThreadProc );
                mClientReceiveThread.Name = "Commend Receive Thread";
                mClientReceiveThread.IsBackground = true;
                mClientReceiveThread.Start();

                // Removing before adding keeps exactly one subscription when Connect is called
                // repeatedly on the same instance.
                mIdleTimer.Elapsed -= OnIdleTimerEvent;
                mIdleTimer.Elapsed += OnIdleTimerEvent;
            }
            catch
            {
                // Clearing the client makes Connected report false after a failed attempt; the
                // exception is rethrown to the caller.
                mTcpClient.Close();
                mTcpClient = null;
                throw;
            }
        }

        public void Disconnect()
        {
            try
            {
                // Setting 0 disables the timer, so no Idle frame is sent on the socket being
                // closed.
                SendIdleInterval = 0;

                if( mTcpClient != null )
                {
                    if( mClientReceiveThread != null )
                        mClientReceiveThread.Abort();

                    mTcpClient.Close();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Runs on a timer thread and sends an empty Idle frame, which goes out as F1 00 FF.
        /// </summary>
        void OnIdleTimerEvent( object sender, ElapsedEventArgs e )
        {
            Send( "", IpDataType.Idle );
        }

        #region Sending Commends

        public void Send( string data )
        {
            Send( data, IpDataType.Data );
        }

        /// <summary>
        /// ASCIIEncoding replaces any character above 0x7F with '?', so only 7-bit text survives
        /// unchanged.
        /// </summary>
        public void Send( string data, IpDataType ipDataType)
        {
            byte[] bytDataToSend = new ASCIIEncoding().GetBytes( data );

            Send( bytDataToSend, ipDataType );
        }

        /// <summary>
        /// Every branch builds payload length + 3 bytes with subtype 0; for example Data with "AB"
        /// gives F2 00 41 42 FF.
        /// </summary>
        public void Send( byte[] dataBytes, IpDataType ipDataType )
        {
            try
            {
                byte subType = 0x00;

                byte[] datamsg;

                if( ipDataType == IpDataType.Data )
                {
                    datamsg = new byte[dataBytes.Length + 3];

                    Array.Copy( dataBytes, 0, datamsg, 2, dataBytes.Length );

                    datamsg[0] = (byte)ipDataType;
                    datamsg[1] = subType;
                    datamsg[datamsg.Length - 1] = (byte)IpDataType.End;

                    Global.HostInterface.LogMessage( Global.Plugin, LoggingLevel.NORMAL, "TCP Send " + ipDataType.ToString() + " Data: " + dataBytes );

                }
                else if( ipDataType == IpDataType.ChallengeResponse )
                {
                    datamsg = new byte[dataBytes.Length + 3];
                    Array.Copy( dataBytes, 0, datamsg, 2, dataBytes.Length );

                    datamsg[0] = (byte)ipDataType;
                    datamsg[1] = subType;
                    datamsg[datamsg.Length - 1] = (byte)IpDataType.End;

                    Global.HostInterface.LogMessage( Global.Plugin, LoggingLevel.NORMAL, "TCP Send " + ipDataType.ToString() + " Data: " + dataBytes );
                }
                else
                {
                    datamsg = new byte[dataBytes.Length + 3];

                    datamsg[0] = (byte)ipDataType;
                    datamsg[1] = 0x00;

                    for( int i = 0; i < dataBytes.Length; i++ )
                        datamsg[i + 2] = dataBytes[i];

                    datamsg[datamsg.Length - 1] = (byte)IpDataType.End;

                    Global.HostInterface.LogMessage( Global.Plugin, LoggingLevel.NORMAL, "TCP Send " + ipDataType.ToString());
                }

                NetworkStream ns = mTcpClient.GetStream();

                var bytesSent = mTcpClient.Client.Send( datamsg );

                // Sent-data listeners receive the whole frame including type, subtype and end
                // byte, not just the payload.
                RaiseNewDataSent( new NewDataEventArgs( subType, datamsg, Server ) );
            }
            catch( System.Exception e )
            {
                // The error is reported only through ClientError with IsConnected false; callers
                // of Send see no exception from a failed socket send.
                SendIdleInterval = 0;
                mTcpClient.Close();
                RaiseClientError( new ClientErrorEventArgs( e.Message, false, Server ) );
            }
        }

        #endregion

        /// <summary>
        /// Loops until the socket reports a real error; the 4096-byte buffer is reused, so each
        /// chunk is copied out before parsing.
        /// </summary>
        void ReceiveDataThreadProc()
        {
            byte[] bytesReceived = new byte[4096];

            while( true )
            {
                try
                {
                    try
                    {
                        SocketError errorCode;

                        int bytesRead = mTcpClient.Client.Receive( bytesReceived, 0, bytesReceived.Length,
                                                                          SocketFlags.None, out errorCode );

                        // A read of zero bytes with Success means the peer closed, and it falls to
                        // the next branch because Success is neither TimedOut nor WouldBlock.
                        if (errorCode == SocketError.Success && bytesRead > 0)
                        {
                            byte[] readData = new byte[bytesRead];

                            Array.Copy( bytesReceived, readData, bytesRead );

                            DumpData( readData, "Received Data Event" );

                            mReceiveBytes.AddRange( readData );

                            ParseBytes();
                        }
                        // timeout is not a disconnect
                        else if (errorCode != SocketError.TimedOut && errorCode != SocketError.WouldBlock)
                        {
                            //Stop Sending
                            SendIdleInterval = 0;
                            mTcpClient.Close();
                            RaiseClientError( new ClientErrorEventArgs( "Received Socket Closed", false, Server ) );
                            break;
                        }
                    }
                    catch( System.Exception )
                    {
                        //Stop Sending
                        SendIdleInterval = 0;
                        mTcpClient.Close();
                        RaiseClientError( new ClientErrorEventArgs( "Received Socket Closed", false, Server ) );
                        break;
                    }
                }
                catch( System.Exception ex )
                {
                    //Stop Sending
                    SendIdleInterval = 0;
                    mTcpClient.Close();
                    RaiseClientError( new ClientErrorEventArgs( "Client Exception - " + ex.Message, false, Server ) );
                }
            }
        }

        #region Parsing

        /// <summary>
        /// These are the only bytes accepted as frame starts, so a received 0xF5 or 0x00 is treated
        /// as payload.
        /// </summary>
        private bool IsValidType( byte value )
        {
            switch( (IpDataType)value )
            {
                case IpDataType.Idle:
                case IpDataType.Data:
                case IpDataType.Password:
                case IpDataType.Challenge:
                    return true;

                default:
                    return false;
            }
        }

        private bool IsIdle( byte value )
        {
            IpDataType type = (IpDataType)value;

            if( type == IpDataType.Idle )
                return true;

            return false;
        }

        private bool IsEndMarker( byte value )
        {
            IpDataType type = (IpDataType)value;

            if( type == IpDataType.End )
                return true;

            return false;
        }

        /// <summary>
        /// Each pass handles one frame and removes at least one byte while an 0xFF remains, so the
        /// loop stops once no end byte is left.
        /// </summary>
        private void ParseBytes()
        {
            while( mReceiveBytes.FindIndex( 0, IsEndMarker ) >= 0 )
            {
                try
                {
                    DumpData( mReceiveBytes.ToArray(), "Parser Found End Marker" );

                    //Discard the first idle message
                    int idleMarker = mReceiveBytes.FindIndex( 0, IsIdle );
                    // This removes the first Idle frame from its type byte through the next 0xFF;
                    // for example F1 00 FF F2 00 41 FF leaves F2 00 41 FF. Only one Idle frame is
                    // dropped per pass.
                    int startMarker = mReceiveBytes.FindIndex( idleMarker + 1, IsEndMarker );
                    if( idleMarker >= 0 && startMarker >= 0 )
                    {
                        byte idleType = mReceiveBytes[idleMarker + 1];

                        mReceiveBytes.RemoveRange( idleMarker, startMarker - idleMarker + 1 );

                        Global.HostInterface.LogMessage( Global.Plugin, LoggingLevel.NORMAL, "Discarding Idle Message" );
                    }

                    IpDataType ipDataType = IpDataType.None;

                    // Bytes before this first start byte stay in the buffer, because the later
                    // RemoveRange begins at startMarkerIndex.
                    int startMarkerIndex = mReceiveBytes.FindIndex( 0, IsValidType );
                    if( startMarkerIndex >= 0 )
                    {
                        ipDataType = (IpDataType)mReceiveBytes[startMarkerIndex];

                        //look for matching end marker * assuming no data bytes have the value 255

                        int endMarker = mReceiveBytes.FindIndex( startMarkerIndex + 1, IsEndMarker );
                        if( endMarker >= 0 )
                        {
                            //check for following type marker, within new packets will mean there's a bad serial stream
                            int nextMarker = mReceiveBytes.FindIndex( startMarkerIndex + 1, IsValidType );
                            if( nextMarker >= 0 )
                            {
                                // Example: F2 00 41 F2 00 42 FF gives nextMarker 3 with byte 0x41
                                // before it, so bytes 0 to 2 are dropped and F2 00 42 FF is parsed
                                // next pass.
                                if( mReceiveBytes[nextMarker - 1] != (byte)IpDataType.End ) //this byte needs to be a 255 or we've lost sync somewhere in the packet receive
                                {
                                    Global.HostInterface.LogMessage( Global.Plugin, LoggingLevel.NORMAL, "Discarding Bytes to Next Start Marker" );

                                    //Jump to the next packet
                                    mReceiveBytes.RemoveRange( 0, nextMarker );
                                    continue; // try the loop again
                                }
                            }

                            //get subtype and data bytes, don't include the start and end markers
                            byte subType = mReceiveBytes[startMarkerIndex + 1];

                            // The two bytes after the start byte and the end byte are excluded;
                            // for F2 00 41 42 FF at index 0, endMarker is 4 and the length is 2.
                            byte[] datamsg = new byte[endMarker - startMarkerIndex - 2];

                            System.Array.Copy( mReceiveBytes.ToArray(), startMarkerIndex + 2, datamsg, 0, datamsg.Length );

                            Global.HostInterface.LogMessage( Global.Plugin, LoggingLevel.NORMAL,
                                                             "Found Message " + string.Format( "Start @ {0} , End @ {1} , Length {2}", startMarkerIndex, endMarker, datamsg.Length ) );

                            // The frame is removed before its event is raised, so a handler
                            // exception cannot leave it buffered.
                            mReceiveBytes.RemoveRange( startMarkerIndex, endMarker - startMarkerIndex + 1 );

                            switch( ipDataType )
                            {
                                case IpDataType.Data:
                                    RaiseNewDataReceived( new NewDataEventArgs( subType, datamsg, Server ) );
                                    break;

                                case IpDataType.Challenge:
                                    RaiseNewChallengeReceived( new NewDataEventArgs( subType, datamsg, Server ) );
                                    break;

                                case IpDataType.Password:
                                // Password and other types are removed from the buffer without
                                // raising an event.
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            // The start byte has no 0xFF after it, so the first 0xFF lies before
                            // it; everything through that end byte is dropped.
                            mReceiveBytes.RemoveRange( 0, mReceiveBytes.FindIndex( 0, IsEndMarker ) + 1 );
                        }
                    }
                    else
                    {
                        // No start byte is buffered, so bytes through the first 0xFF cannot form a
                        // frame and are dropped.
                        mReceiveBytes.RemoveRange( 0, mReceiveBytes.FindIndex( 0, IsEndMarker ) + 1 );
                    }

                    DumpData( mReceiveBytes.ToArray(), "Parser Complete" );
                }
                catch( System.Exception ex )
                {
                    Global.HostInterface.LogMessage( Global.Plugin, LoggingLevel.ERROR, "Commend Parser Error " + ex.Message );
                }
            }
        }

#endregion

        /// <summary>
        /// Logs the bytes twice: as printable characters with control characters shown as '.', and
        /// as three-digit decimals. For example, 0x41 0x0D gives "A." and "065 013".
        /// </summary>
        private void DumpData( byte[] readData, string reason )
        {
            StringBuilder buf = new StringBuilder();

            StringBuilder bufFriendly = new StringBuilder();

              for( int i = 0; i < readData.Length; i++ )
              {
                  buf.Append( readData[i].ToString( "000" ) + " " );

                  // Bytes 0x80 to 0x9F also count as control characters after the cast, so they
                  // print as '.'.
                  if( Char.IsControl( (char)readData[i] ) )
                  {
                      bufFriendly.Append( '.' );
                  }
                  else
                  {
                      bufFriendly.Append( (char)readData[i] );
                  }
             }

            Global.HostInterface.LogMessage( Global.Plugin, LoggingLevel.NORMAL, "Dump " + reason + bufFriendly.ToString() + " [ " + buf.ToString() + "]" );
        }

        /// <summary>
        /// A System.Timers.Timer starts disabled, so this 10 s interval has no effect until
        /// SendIdleInterval is set; the timer also serves as the lock for that setter.
        /// </summary>
        private Timer mIdleTimer = new Timer( 10000 );

        #endregion

        #region Delegates

        /// <summary>
        /// For received frames Data is the payload without type, subtype or end byte; for
        /// NewDataSent it is the full frame.
        /// </summary>
        public class NewDataEventArgs : EventArgs
        {
            #region Constructor

            public byte SubType;
            public byte[] Data;
            public string Server;

            public NewDataEventArgs( byte subType, byte[] data, string server )
            {
                SubType = subType;
                Data = data;
                Server = server;
            }

            #endregion
        }

        /// <summary>
        /// All raises shown pass IsConnected as false, because each one follows closing the client.
        /// </summary>
        public class ClientErrorEventArgs : EventArgs
        {
            #region Constructor

            public string Error;
            public bool IsConnected;
            public string Server;

            public ClientErrorEventArgs( string error, bool isConnected, string server )
            {
                Error = error;
                IsConnected = isConnected;
                Server = server;
            }

            #endregion
        }

        /// <summary>
        /// Raised on the receive thread, so handlers run before further bytes are read.
        /// </summary>
        public event EventHandler<NewDataEventArgs> NewDataReceived;
		
        protected virtual void RaiseNewDataReceived( NewDataEventArgs e )
        {
            // Copy to a temporary variable to be thread-safe.
            EventHandler<NewDataEventArgs> newDataReceived = NewDataReceived;
            if( newDataReceived != null )
                newDataReceived( this, e );
        }

        /// <summary>
        /// Raised for type 0xF4 frames with the same payload rules as NewDataReceived, also on the
        /// receive thread.
        /// </summary>
        public event EventHandler<NewDataEventArgs> NewChallengeReceived;

        protected virtual void RaiseNewChallengeReceived( NewDataEventArgs e )
        {
            // Copy to a temporary variable to be thread-safe.
            EventHandler<NewDataEventArgs> newChallengeReceived = NewChallengeReceived;
            if( newChallengeReceived != null )
                newChallengeReceived( this, e );
        }

        public event EventHandler<NewDataEventArgs> NewDataSent;

        protected virtual void RaiseNewDataSent( NewDataEventArgs e )
        {
            // Copy to a temporary variable to be thread-safe.
            EventHandler<NewDataEventArgs> newDataSent = NewDataSent;
            if( newDataSent != null )
                newDataSent( this, e );
        }
		
        public event EventHandler<ClientErrorEventArgs> ClientError;
		
        /// <summary>
        /// As with the other raisers, the copy means a handler removed on another thread between
        /// the check and the call still gets this invocation, without a null reference.
        /// </summary>
        protected virtual void RaiseClientError( ClientErrorEventArgs e )
        {
            EventHandler<ClientErrorEventArgs> clientError = ClientError;
            if( clientError != null )
                clientError( this, e );

        }

        #endregion

        #region Constants

        /// <summary>
        /// These values are the type bytes sent on the wire, and End closes every frame. None is
        /// only the parser's starting value and is never sent by this class.
        /// </summary>
        public enum IpDataType : byte
        {
            None = 0x00,
            Idle = 0xF1,
            Data = 0xF2,
            Password = 0xF3,
            Challenge = 0xF4,
            ChallengeResponse = 0xF5,
            End = 0xFF,
        }

#endregion
	}
}
