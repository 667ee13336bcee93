using Microsoft.Extensions.Logging;
using System;

namespace IXLAVO.Logging.Abstractions
{
   /// <summary>
   /// Reference to a static Microsoft.Extensions.Logging.ILogger instance.
   /// </summary>
   public static class Logger
   {
      /// <summary>
      /// IRLogger compares against this value to choose unnamed writes, so changing it changes
      /// routing.
      /// </summary>
      public const string STATIC_LOGGER_CATEGORY = "IXLAVO.StaticLogger";


      /// <summary>
      /// The default factory writes to the in-house log until SetStaticLogger replaces it.
      /// </summary>
      private static ILoggerFactory _loggerFactory = new IRLoggerFactory();
      private static ILogger _instance = _loggerFactory.CreateLogger(STATIC_LOGGER_CATEGORY);

      /// <summary>
      /// Gets or sets the static Microsoft.Extensions.Logging.ILogger instance.
      ///
      /// It is recommended that you use the ForContext methods to obtain a specific
      /// Microsoft.Extensions.Logging.ILogger, but this logger is provided if for some
      /// reason setting explicit logger instances has not been possible.
      /// </summary>
      public static ILogger Instance { get => _instance; private set => _instance = value; }

      /// <summary>
      /// Creates a new Microsoft.Extensions.Logging.ILogger and assigns the given type
      /// full name as its category.
      /// </summary>
      /// <param name="type">The type to provide diagnostic output for.</param>
      /// <returns>A new Microsoft.Extensions.Logging.ILogger instance.</returns>
      public static ILogger ForContext(Type type)
      {
         // A type with no FullName, such as an open generic parameter, gives a null category.
         return ForContext(type.FullName);
      }

      /// <summary>
      /// Creates a new Microsoft.Extensions.Logging.ILogger and assigns the given Type's
      /// full name as its category.
      /// </summary>
      /// <typeparam name="T">The type to provide diagnostic output for.</typeparam>
      /// <returns>A new Microsoft.Extensions.Logging.ILogger instance.</returns>
      public static ILogger ForContext<T>()
      {
         return ForContext(typeof(T));
      }

      /// <summary>
      /// Creates a new Microsoft.Extensions.Logging.ILogger with the specified category.
      /// </summary>
      /// <param name="context">The category to provide diagnostic output for.</param>
      /// <returns>A new Microsoft.Extensions.Logging.ILogger instance.</returns>
      public static ILogger ForContext(string context)
      {
         // Loggers made before SetStaticLogger keep the old factory's output.
         return _loggerFactory.CreateLogger(context);
      }

      /// <summary>
      /// Sets the logger factory for the static logger and creates a new instance.
      /// </summary>
      /// <param name="loggerFactory">The logger factory to use.</param>
      public static void SetStaticLogger(ILoggerFactory loggerFactory)
      {
         // Both fields are replaced without a lock; a reader between the two lines may see the new
         // factory with the old instance.
         _loggerFactory = loggerFactory;
         Instance = loggerFactory.CreateLogger(STATIC_LOGGER_CATEGORY);
      }
   }
}
