/*
 * Creates one shared StateModelTypeDescriptor on first use and installs it as the component-model
 * provider for SchematicMultiItemStateModel. Keyword registration is forwarded to that descriptor.
 */
using System.Collections.Generic;

namespace App.Schematics
{
    public class StateModelTypeRegistry
    {
        static StateModelTypeRegistry m_instance;
        StateModelTypeDescriptor m_descriptor;

        StateModelTypeRegistry()
        {
            m_descriptor = new StateModelTypeDescriptor();
            System.ComponentModel.TypeDescriptor.AddProvider(m_descriptor, typeof(IXLAVO.Integriti.Client.UI.Modules.Schematics.StateManagement.SchematicMultiItemStateModel));
        }

        /// <summary>
        /// The first read of Instance builds the registry, which installs the provider.
        /// </summary>
        public static StateModelTypeRegistry Instance { get { return m_instance ?? (m_instance = new StateModelTypeRegistry()); } }

        public void RegisterStates(IEnumerable<string> propnames)
        {
            m_descriptor.RegisterStates(propnames);
        }
    }
}
