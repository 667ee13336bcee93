using System;
using System.Runtime.Serialization;

namespace Singletons
{
#pragma warning disable 169
   /// <summary> ForwarderException class. </summary>
   public class ForwarderException : Exception
   {
      /// <summary> Initializes a new instance of the ForwarderException class. </summary>
      public ForwarderException() { }

      /// <summary> Initializes a new instance of the ForwarderException class. </summary>
      /// <param name="message"> The error message. </param>
      public ForwarderException(string message)
         : base(message) { }

      /// <summary> Initializes a new instance of the ForwarderException class. </summary>
      /// <param name="message"> The error message. </param>
      /// <param name="innerException">  The exception that caused this exception. </param>
      public ForwarderException(string message, Exception innerException)
         : base(message, innerException) { }

      /// <summary> Initializes a new instance of the ForwarderException class. </summary>
      /// <param name="info">  The serialized object data. </param>
      /// <param name="context">   Contains contextual information about the source or destination. </param>
      protected ForwarderException(SerializationInfo info, StreamingContext context)
         : base(info, context) { }
   }
#pragma warning restore 169
}
