/*
 * Defines an exception type whose only added behaviour is a constructor that takes a message.
 */
using System;

namespace Singletons
{
    public class MessageException : Exception
    {
        public MessageException(string message) : base(message)
        {
        }
    }
}
