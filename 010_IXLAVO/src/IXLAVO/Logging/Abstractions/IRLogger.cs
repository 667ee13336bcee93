using Annotations;
using Microsoft.Extensions.Logging;
using System;

namespace IXLAVO.Logging.Abstractions
{
   /// <summary>
   /// A default implementation of Microsoft.Extensions.Logging.ILogger for IXLAVO.Logging.
   /// </summary>
   internal sealed class IRLogger : ILogger
   {
      private readonly string _name;

      /// <summary>
      /// Initializes a new instance of the <see cref="IRLogger"/> class.
      /// </summary>
      public IRLogger(string name = "IXLAVO.StaticLogger")
      {
         _name = name;
      }

      //
      // Summary:
      //     Begins a logical operation scope.
      //
      // Parameters:
      //   state:
      //     The identifier for the scope.
      //
      // Returns:
      //     Always null; scopes are not supported.
      public IDisposable BeginScope<TState>(TState state)
      {
         // Callers using a using block on the scope get null, which a using statement accepts.
         return null;
      }

      //
      // Summary:
      //     Checks if the given Microsoft.Extensions.Logging.LogLevel is enabled.
      //
      // Parameters:
      //   logLevel:
      //     level to be checked.
      //
      // Returns:
      //     true if enabled.
      public bool IsEnabled(Microsoft.Extensions.Logging.LogLevel logLevel)
      {
         // Every level reports enabled; filtering is left to the in-house log.
         return true;
      }
      //
      // Summary:
      //     Writes a log entry.
      //
      // Parameters:
      //   logLevel:
      //     Entry will be written on this level.
      //
      //   eventId:
      //     Id of the event.
      //
      //   state:
      //     The entry to be written. Can be also an object.
      //
      //   exception:
      //     The exception related to this entry.
      //
      //   formatter:
      //     Function to create a string message of the state and exception.
      public void Log<TState>(Microsoft.Extensions.Logging.LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
      {
         // Entries at None are dropped; an unmapped level throws from the mapper.
         if (LogLevelMapper.TryConvert(logLevel, out LogLevel level))
         {
            // The formatter runs only for levels that convert, so dropped entries cost no
            // formatting.
            var message = formatter(state, exception);
            // The static category goes to the unnamed log calls so those lines carry no category
            // name.
            if (_name == Logger.STATIC_LOGGER_CATEGORY)
            {
               if(exception == null)
                  IXLAVO.Logging.Log.InternalWrite(level, message);
               else
                  IXLAVO.Logging.Log.InternalWriteException(level, exception, message);
            }
            else
            {
               if (exception == null)
                  IXLAVO.Logging.Log.InternalWriteNamed(level, _name, message);
               else
                  IXLAVO.Logging.Log.InternalWriteExceptionNamed(level, _name, exception, message);
            }
         }
      }
   }
}
