/*
 * Three DeviceInfo-scoped members for a default configuration editor: fetch an attributes object,
 * serialize attributes to a string, and fetch a custom editor for one field, all typed as Object.
 */
using System;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    public interface IUseDefaultConfigurationEditor
    {
        Object RetrieveAttributesForDefaultEditor(Interface.InterfaceTypes.DeviceInfo context);
        String SerializeDeviceAttributes(Interface.InterfaceTypes.DeviceInfo context, Object attributes);
        Object RetrieveCustomRepositoryEditorForField(Interface.InterfaceTypes.DeviceInfo context, String fieldName);
    }
}
