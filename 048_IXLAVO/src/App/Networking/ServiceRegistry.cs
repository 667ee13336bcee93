/*
 * Keeps a table that maps remote interface types to creator delegates, and answers
 * IObjectFactory.Create by calling the delegate registered for the exact requested type. Register
 * accepts only interface types deriving from IRemoteInterface or IRemoteService, and allows each
 * type once. Unregister removes a type, and Clear empties the table.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace App.Networking
{
    /// <summary>
    /// Manages all interfaces bound to this RPC implementation.
    /// </summary>
    public class ServiceRegistry : IObjectFactory
    {
        #region Class Data

        /// <summary>
        /// The stored interfaces by their interface types
        /// </summary>
        private Dictionary<Type, ObjectCreator> creators = new Dictionary<Type, ObjectCreator>();
        #endregion
        #region Methods

        /// <summary>
        /// Bind the specified type with that delegate.
        /// </summary>
        /// <param name="creator">The delegate to call once the RPC system requests information.</param>
        /// <typeparam name="TInterface">The type the invoker wants to use</typeparam>
        /// <returns>True if adding the method was successful.</returns>
        /// <exception cref="ArgumentException">
        ///     Thrown if the specified type is not an interface.
        ///     Thrown if the specified interface is not implementing <see cref="IRemoteInterface"/> or <see cref="IRemoteService"/>.
        ///     Thrown if the specified interface has already been added.
        /// </exception>
        public bool Register<TInterface>(ObjectCreator creator)
        {
            var type = typeof(TInterface);

            //Validate type an is actual an interface
            if (!type.IsInterface)
            {
                // The checks run in order: interface first, then the remote base interface, then
                // duplicates. The first failing check decides the message.
                throw new ArgumentException(string.Format(StringTable.GetString(3078), type.Name));
            }

            // Either base interface is enough.
            if (!typeof(IRemoteInterface).IsAssignableFrom(type) && !typeof(IRemoteService).IsAssignableFrom(type))
            {
                throw new ArgumentException(string.Format(StringTable.GetString(3250), type.Name, typeof(IRemoteInterface).Name));
            }

            //Check if we already inserted that type
            if (creators.ContainsKey(type))
            {
                // Re-registering a type requires Unregister first.
                throw new ArgumentException(string.Format(StringTable.GetString(3506), type.Name));
            }

            creators.Add(type, creator);
            // The method either throws or returns true, so false is never returned.
            return true;
        }

        /// <summary>
        /// Unbind the specified type.
        /// </summary>
        /// <typeparam name="TInterface">The type the invoker wants to use</typeparam>
        /// <returns>True if the type was bound before, else if it was not bound false</returns>
        public bool Unregister<TInterface>()
        {
            var type = typeof(TInterface);
            // Returns false when the type was never registered, and does not throw.
            return creators.Remove(type);
        }

        /// <summary>
        /// Invoke an interface with the specified type.
        /// </summary>
        /// <param name="session">The session requesting the object.</param>
        /// <param name="type">The type (interface/enum), the invoker wants to use</param>
        /// <param name="arguments">The arguments of the method.</param>
        /// <returns>The result or the return value.</returns>
        /// <exception cref="InterfaceNotRegisteredException">Thrown if the specified type has not been registered.</exception>
        object IObjectFactory.Create(ISession session, Type type, object[] arguments)
        {
            // The lookup uses the exact type, so a type that only derives from a registered
            // interface is not found.
            if (!creators.TryGetValue(type, out var call))
            {
                throw new IXLAVO.RPC.InterfaceNotRegisteredException(string.Format(StringTable.GetString(3762), type.Name));
            }

            // The session and arguments pass straight to the creator, and its result is returned
            // unchanged.
            return call(session, arguments);
        }

        /// <summary>
        /// Restores to state of this instance.
        /// </summary>
        internal void Clear()
        {
            creators.Clear();
        }
        #endregion
    }
}
