/*
 * Extends Json.NET's default contract resolver so that, as it builds object contracts, some
 * properties get a value provider tied to a stored HIDPortalVersion. The version is set by the
 * constructor and read during contract creation.
 */
using IXLAVO.Integriti.Common.Communication;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

namespace Singletons
{
    public class PortalVersionContractResolver : DefaultContractResolver
    {
        private HIDPortalVersion portalVersion;
        public PortalVersionContractResolver(HIDPortalVersion version)
        {
            PortalVersion = version;
        }

        public HIDPortalVersion PortalVersion
        {
            get
            {
                return portalVersion;
            }

            set
            {
                portalVersion = value;
            }
        }

        protected override JsonObjectContract CreateObjectContract(Type objectType)
        {
            var contract = base.CreateObjectContract(objectType);
            foreach (var property in contract.Properties)
            {
                // Each property type goes to InstanceHolder0145.TryPass along with a value built
                // from 1800 milliseconds, and only properties for which it returns true are
                // changed.
                if (InstanceHolder0145.TryPass(SentinelHolder041.GetPropertyType(property), ResourceStrings.FromMilliseconds(1800)))
                {
                    // The property's value provider is replaced by one built from its type and
                    // from a value derived from PortalVersion as it stands when the contract is
                    // created.
                    InstanceHolder0078.SetValueProvider(property, SingletonHolder0512.CreateConverter(SentinelHolder041.GetPropertyType(property), SingletonHolder09410.Create2(PortalVersion)));
                }
            }
            return contract;
        }
    }
}
