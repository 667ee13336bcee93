using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Security.Permissions;
using System.Runtime.Serialization;
using IXLAVO.Util.Translation;
using IXLAVO.Util;

namespace IXLAVO.Integriti.SharedTypes.Exceptions
{
    /// <summary>
    /// This is the base class for all Licensing related exceptions. It is also the exception thrown by
    /// the Integriti RPC layer licensing code structure.
    /// </summary>
    /// <remarks>
    /// It serves 2 purposes - it allows a client to determine if the protocol exception is from a licensing problem,
    /// and it also allows subclasses to provide granular customer support messages.
    /// </remarks>
    public class LicensingException : Exception
    {

        #region Constructors
        /// <summary>
        /// Create a LicensingException
        /// </summary>
        public LicensingException()
        {
        }

        /// <summary>
        /// Create a LicensingException
        /// </summary>
        /// <param name="message">A message to append to the end of the exception</param>
        public LicensingException(string message) : base(message)
        {
        }

        /// <summary>
        /// Create a LicensingException
        /// </summary>
        /// <param name="message">A message to append to the end of the exception</param>
        /// <param name="innerException">The exception that caused this exception to be thrown</param>
        public LicensingException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Create a LicensingException
        /// </summary>
        public LicensingException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion
    }

    /// <summary>
    /// A summary for an existing connection.
    /// </summary>
    public class ExistingSeat
    {
        /// <summary>
        /// Create an ExistingSeat
        /// </summary>
        public ExistingSeat()
        {
        }

        /// <summary>
        /// The Workstation hostname
        /// </summary>
        public string HostName { get; set; }
        /// <summary>
        /// A description of the connection
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// String representation of this association
        /// </summary>
        /// <returns>A string detailing the host and its description</returns>
        public override string ToString()
        {
            // A null HostName or Description shows as empty text, giving ": " with nothing on one
            // side rather than throwing.
            return this.HostName + ": " + this.Description;
        }
    }

    /// <summary>
    /// The result of an insufficient number of workstation seats causing a failure to connect to a server.
    /// </summary>
    public class InsufficientClientSeatsException : LicensingException
    {
        #region LocalEnums
        /// <summary>
        /// Information about why a connection was refused
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ClientSeatInfo
        {
            /// <summary>
            /// No information is available
            /// </summary>
            [IRDescription("(None)")]
            None,
            /// <summary>
            /// A floating seat is available for a different workstation
            /// </summary>
            [IRDescription("A Floating seat is available")]
            FloatingSeatAvailable,
            /// <summary>
            /// No seats are available for a different workstation
            /// </summary>
            [IRDescription("There are no available floating seats")]
            NoSeatAvailable,
            /// <summary>
            /// The only seat left is reserved (for an operator or a workstation)
            /// </summary>
            [IRDescription("The seat is reserved")]
            ReservedSeat,
            /// <summary>
            /// The only seat left is reserved for a terminal (workstation)
            /// </summary>
            [IRDescription("The terminal seat is reserved")]
            ReservedTerminalSeat

        }

        #endregion

        #region Constructors
        /// <summary>
        /// Create an InsufficientClientSeatsException
        /// </summary>
        public InsufficientClientSeatsException()
        {
        }

        /// <summary>
        /// Create an InsufficientClientSeatsException
        /// </summary>
        /// <param name="message">A message to append to the end of the exception</param>
        public InsufficientClientSeatsException(string message) : base (message)
        {
        }

        /// <summary>
        /// Create an InsufficientClientSeatsException
        /// </summary>
        /// <param name="message">A message to append to the end of the exception</param>
        /// <param name="innerException">The exception that caused this exception to be thrown</param>
        public InsufficientClientSeatsException(string message, Exception innerException) : base (message, innerException)
        {
        }

        /// <summary>
        /// Create an InsufficientClientSeatsException
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)]
        protected InsufficientClientSeatsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The key names and types here must match the ones written in GetObjectData exactly,
            // or deserialising an exception sent across the RPC layer fails.
            this.ReservedSeatInfo = (ClientSeatInfo)info.GetValue("ReservedSeatInfo", typeof(ClientSeatInfo));
            // ExistingConnections comes back as whatever was stored, which may be null if it was
            // never set before serialising.
            this.ExistingConnections = (List<ExistingSeat>)info.GetValue("ExistingConnections", typeof(List<ExistingSeat>));
        }

        #endregion

        #region Properties
        /// <summary>
        /// An enum value specifying any possible resolution
        /// </summary>
        public ClientSeatInfo ReservedSeatInfo { get; set; }

        /// <summary>
        /// This summarises the bad connections to the server which are preventing this connection from being established
        /// </summary>
        public List<ExistingSeat> ExistingConnections { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// This override is what carries ReservedSeatInfo and ExistingConnections across
        /// serialisation; without it a client would get only the base exception fields.
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // SerializationInfo is required to add values, so a null one is refused up front.
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // These two keys are read back by name in the serialisation constructor, so renaming
            // one here needs the same change there.
            info.AddValue("ReservedSeatInfo", this.ReservedSeatInfo); 
            info.AddValue("ExistingConnections", this.ExistingConnections); 

            // The base call adds the message, inner exception and other standard fields after the
            // custom values.
            base.GetObjectData(info, context);
        }
        #endregion
    }

    /// <summary>
    /// The exception when an Integriti server is not activated.
    /// </summary>
    /// <remarks>
    /// This situation is mangaed in the IntegritiObjectManager - but may be called by a client which requires
    /// an activated server and seems to be a candidate for a connection.
    /// The main use of this exception is the display of a post-connection message to the end user to indicate 
    /// the problem and prompt her activate the server.
    /// </remarks>
    public class NotActivatedException : LicensingException
    {
        #region Constructors
        /// <summary>
        /// Create an NotActivatedException
        /// </summary>
        public NotActivatedException()
        {
        }

        /// <summary>
        /// Create an NotActivatedException
        /// </summary>
        /// <param name="message">A message to append to the end of the exception</param>
        public NotActivatedException(string message) : base (message)
        {
        }

        /// <summary>
        /// Create an NotActivatedException
        /// </summary>
        /// <param name="message">A message to append to the end of the exception</param>
        /// <param name="innerException">The exception that caused this exception to be thrown</param>
        public NotActivatedException(string message, Exception innerException) : base (message, innerException)
        {
        }

        /// <summary>
        /// Create an NotActivatedException
        /// </summary>
        public NotActivatedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        #endregion
    }

    /// <summary>
    /// Thrown when an authentication action dependedent on
    /// a randomly generated ID is correct, but an incorrect
    /// random number has been supplied.
    /// </summary>
    /// <remarks>
    /// No response is usually returned to indicate that the 
    /// supplied response was accepted.  This exception indicates
    /// that the supplied response was provided for an incorrect
    /// challenge.
    /// </remarks>
    public class TwoFactorAuthException : Exception
    {
        /// <summary>
        /// Create a TwoFactorAuthException
        /// </summary>
        /// <param name="message">Message expected</param>
        public TwoFactorAuthException(string message)
            : base(message)
        {
        }
    }
}
