/*
 * Exposes an ILoggerProvider that hands out IRLogger instances and calls Log.Shutdown when
 * disposed.
 */
using IXLAVO.Logging;
using Microsoft.Extensions.Logging;

namespace IXLAVO.Logging.Abstractions
{
   public sealed class IRLoggerProvider : ILoggerProvider
   {
      private static readonly IRLogger Logger = new IRLogger(Abstractions.Logger.STATIC_LOGGER_CATEGORY);

      public ILogger CreateLogger(string categoryName)
      {
         // The category is compared by string value, so every request for the static category
         // returns the single shared Logger instead of a new object.
         if (categoryName == Abstractions.Logger.STATIC_LOGGER_CATEGORY)
            return Logger;
         return new IRLogger(categoryName);
      }

      public void Dispose()
      {
         Log.Shutdown();
      }
   }
}
