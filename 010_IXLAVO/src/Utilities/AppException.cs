/*
 * Defines the application's own exception type; every constructor passes straight to
 * System.Exception, and the parameterless one takes its default message from
 * ErrorMessages.Resolve.
 */
namespace Utilities
{
    public class AppException : System.Exception
    {
        public AppException() : base(ErrorMessages.Resolve(10761))
        {
        }

        public AppException(string message) : base(message)
        {
        }

        public AppException(string message, System.Exception innerException) : base(
            message,
            innerException)
        {
        }

        /// <summary>
        /// Serialization constructor that rebuilds the exception from SerializationInfo.
        /// </summary>
        public AppException(System.Runtime.Serialization.SerializationInfo serializationInfo,
            System.Runtime.Serialization.StreamingContext streamingContext) : base(serializationInfo,
            streamingContext)
        {
        }
    }
}
