/*
 * Maps RPC interface types to factory delegates and answers invoke requests by calling the factory
 * registered for the requested interface. The factory receives the host session and the call
 * arguments. Interfaces must be registered through AddInterfaceInstanceProvider before any Invoke
 * asks for them. One dictionary backs registration, removal, lookup and clearing.
 */
using System;
using System.Collections.Generic;
using Support;

namespace IXLAVO.RPC.Server
{
    public class DefaultServiceInstanceProvider : IMethodInvoker
    {
        /// <summary>
        /// Keyed by the interface type itself. Each interface can have at most one factory, which
        /// the duplicate check in AddInterfaceInstanceProvider keeps.
        /// </summary>
        Dictionary<Type, ServiceInstantiator> _instantiators = new Dictionary<Type, ServiceInstantiator>();

        public DefaultServiceInstanceProvider()
        {
            
        }

        /// <summary>
        /// Either throws or returns true; it never returns false, so callers learn of a bad
        /// registration only through ArgumentException.
        /// </summary>
        public bool AddInterfaceInstanceProvider<InterfaceType>(ServiceInstantiator factoryMethod)
        {
            Type interfaceType = typeof(InterfaceType);

            if (!interfaceType.IsInterface)
                throw new ArgumentException($"Type {interfaceType.Name} is not an interface");

            // Accepts an interface that derives from either IRPCInterface or IRemotableObject;
            // only one of the two is required.
            if (!typeof(IRPCInterface).IsAssignableFrom(interfaceType) && !typeof(IRemotableObject).IsAssignableFrom(interfaceType))
                throw new ArgumentException($"Interface {interfaceType.Name} must inherit {typeof(IRPCInterface).Name}. Use {typeof(IRemotableObject).Name} to not transfer property changes.");

            // A second registration for the same interface is rejected rather than replacing the
            // first. To swap factories, call RemoveInterfaceInstanceProvider first.
            if (_instantiators.ContainsKey(interfaceType))
                throw new ArgumentException($"Instance already added for {interfaceType.Name}");

            _instantiators.Add(interfaceType, factoryMethod);

            return true;
        }

        public bool RemoveInterfaceInstanceProvider<InterfaceType>()
        {
            Type interfaceType = typeof(InterfaceType);

            // Returns false when nothing was registered for the type, and does not throw.
            return _instantiators.Remove(interfaceType);
        }

        /// <summary>
        /// Implemented explicitly, so it is reachable only through an IMethodInvoker reference. The
        /// lookup uses the exact runtime type passed in, not base interfaces.
        /// </summary>
        object IMethodInvoker.Invoke(IHostSession hostSession, Type interfaceType, object[] args)
        {
            ServiceInstantiator instantiator;

            if (!_instantiators.TryGetValue(interfaceType, out instantiator))
                throw new InterfaceNotRegisteredException($"Could not find interface {interfaceType.Name}");

            return instantiator(hostSession, args);
        }

        /// <summary>
        /// Internal Method: Clear all the service instantiators
        /// </summary>
        internal void ClearInstanceProviders()
        {
            _instantiators.Clear();
        }
    }
}
