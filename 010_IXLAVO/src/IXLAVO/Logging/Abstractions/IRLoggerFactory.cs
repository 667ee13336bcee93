using Microsoft.Extensions.Logging;
using IXLAVO.Logging;

namespace IXLAVO.Logging.Abstractions
{
   /// <summary>
   /// A minimal ILoggerFactory implementation that creates IRLogger instances.
   /// </summary>
   internal sealed class IRLoggerFactory : ILoggerFactory
   {
      // Summary:
      //     Initializes a new instance of the IRLoggerFactory class.
      public IRLoggerFactory()
      {
      }

      // Summary:
      //     Ignores the given Microsoft.Extensions.Logging.ILoggerProvider.
      //
      // Parameters:
      //   provider:
      //     The Microsoft.Extensions.Logging.ILoggerProvider.
      public void AddProvider(ILoggerProvider provider)
      {
      }
      //
      // Summary:
      //     Creates a new Microsoft.Extensions.Logging.ILogger instance.
      //
      // Parameters:
      //   categoryName:
      //     The category name for messages produced by the logger.
      //
      // Returns:
      //     The Microsoft.Extensions.Logging.ILogger.
      public ILogger CreateLogger(string categoryName)
      {
         // A new logger is made on every call; loggers hold only their category name.
         return new IRLogger(categoryName);
      }

      /// <summary>
      /// Nothing is held, so disposing does not shut the in-house log down.
      /// </summary>
      public void Dispose() { }
   }
}
