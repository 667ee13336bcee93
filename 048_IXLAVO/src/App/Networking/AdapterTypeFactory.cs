/*
 * Builds a dynamic adapter type derived from BaseEventAdapter for each event handler delegate type
 * and caches it, so later requests for the same handler type reuse it. Each new type is emitted in
 * the inherited dynamic module by EventAdapterBuilder, which builds the constructor, then the
 * handler method, then creates the type.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System;

namespace App.Networking
{
	public class AdapterTypeFactory : DynamicAssemblyBase
	{
		protected Dictionary<Type, Type> AdapterTypes = new Dictionary<Type, Type>();

		public AdapterTypeFactory() : base("") { }
		public AdapterTypeFactory(string assemblyName) : base(assemblyName) { }
        public Type GetAdapterType(EventInfo eventInfo)
        {
            Type tEventHandler = eventInfo.EventHandlerType;
            Type result;

            // Read and added under one lock, so each handler type is emitted only once.
            lock (AdapterTypes)
            {
                // The cache key is the handler type, not the event, so two events that share a
                // delegate type share one adapter type.
                if (AdapterTypes.TryGetValue(tEventHandler, out result))
                    return result;
                EventAdapterBuilder adapter = new EventAdapterBuilder(DynamicModule, eventInfo);

                adapter.EmitConstructor();
                adapter.EmitEventMethod();
                result = adapter.CreateAdapterType();

                AdapterTypes.Add(tEventHandler, result);

                return result;
            }
        }
    }
}
