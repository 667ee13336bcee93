/*
 * Translates log levels in both directions between Microsoft.Extensions.Logging and
 * IXLAVO.Logging. The six named levels are paired one to one, so converting a level and then
 * converting it back returns the level it started from. Microsoft's None has no counterpart and is
 * reported through a false result rather than an exception.
 */
using Microsoft.Extensions.Logging;
using System;

namespace Annotations
{
   internal static class LogLevelMapper
   {
      /// <summary>
      /// Converts an Microsoft.Extensions.Logging.LogLevel to a IXLAVO.Logging.LogLevel.
      /// </summary>
      /// <param name="level">The log level.</param>
      /// <param name="convertedLevel">The converted IXLAVO.Logging.LogLevel.</param>
      /// <returns>
      /// True if it could be converted, false if level == Microsoft.Extensions.Logging.LogLevel.None.
      /// </returns>
      public static bool TryConvert(LogLevel level, out IXLAVO.Logging.LogLevel convertedLevel)
      {
         switch (level)
         {
            case LogLevel.Trace:
               convertedLevel = IXLAVO.Logging.LogLevel.Trace;
               break;
            case LogLevel.Debug:
               convertedLevel = IXLAVO.Logging.LogLevel.Debug;
               break;
            case LogLevel.Information:
               // Information has no level of the same name on the IXLAVO side, so it becomes
               // Message; ToExtensionsLevel maps Message back to Information.
               convertedLevel = IXLAVO.Logging.LogLevel.Message;
               break;
            case LogLevel.Warning:
               convertedLevel = IXLAVO.Logging.LogLevel.Warning;
               break;
            case LogLevel.Error:
               convertedLevel = IXLAVO.Logging.LogLevel.Error;
               break;
            case LogLevel.Critical:
               convertedLevel = IXLAVO.Logging.LogLevel.Fatal;
               break;
            case LogLevel.None:
               // The out parameter must be assigned on every return path, so Message is set here
               // only as a filler; callers such as IRLogger.Log check the false result and write
               // nothing.
               convertedLevel = IXLAVO.Logging.LogLevel.Message;
               return false;
            default:
               // Reached only by values that are not named members of the enum, for example an
               // integer cast to LogLevel.
               throw new NotImplementedException(
                  $"Unknown Microsoft.Extensions.Logging.LogLevel type: {level}"
               );
         }
         return true;
      }

      /// <summary>
      /// Converts an IXLAVO.Logging.LogLevel to a Microsoft.Extensions.Logging.LogLevel.
      /// </summary>
      /// <param name="level">The log level.</param>
      /// <returns>The converted Microsoft.Extensions.Logging.LogLevel.</returns>
      public static LogLevel ToExtensionsLevel(IXLAVO.Logging.LogLevel level)
      {
         switch (level)
         {
            case IXLAVO.Logging.LogLevel.Trace:
               return LogLevel.Trace;
            case IXLAVO.Logging.LogLevel.Debug:
               return LogLevel.Debug;
            case IXLAVO.Logging.LogLevel.Message:
               return LogLevel.Information;
            case IXLAVO.Logging.LogLevel.Warning:
               return LogLevel.Warning;
            case IXLAVO.Logging.LogLevel.Error:
               return LogLevel.Error;
            case IXLAVO.Logging.LogLevel.Fatal:
               return LogLevel.Critical;
            // Like TryConvert, an unnamed enum value throws here instead of falling back to a
            // default level.
            default:
               throw new NotImplementedException(
                  $"Unknown IXLAVO.Logging.LogLevel type: {level}"
               );
         }
      }
   }
}
