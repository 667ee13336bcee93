/*
 * Keeps the custom field definitions reached through the API session in step with the plugin's
 * entity handlers, and stores and restores the handlers' entries as per-device state.
 * SyncAllEntities opens one session and passes each descriptor of each handler type to
 * SyncCustomField. SyncCustomField either adds the device name as a dropdown preset to an existing
 * definition, or builds a new definition through CreateCustomField and saves it.
 * ValidateUniqueName records each device name against a device id in DeviceGuidsByName. SaveState
 * and LoadState move the same six descriptor entry lists to and from stateData, so the keynames
 * they use must match.
 */
using App.Instances;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.DbObjects.ObjectCompositions.PermissionsSetup;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.InteriorEntities;
using IXLAVO.ORM;
using System;
using System.Collections.Generic;
using System.Linq;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace SaltoPlugin
{
    public partial class SaltoEntityManager
    {
        #region Methods

        /// <summary>
        /// Returns true only when every descriptor of every handler type was synced without an
        /// exception. The first exception stops both loops and is logged as an error. It also marks
        /// the connection Disconnected with the exception message and raises an event with an empty
        /// device list and the default category, and then the method returns false.
        /// </summary>
        private bool SyncAllEntities()
        {
            try
            {
                // One session serves every SyncCustomField call and is disposed when the loops
                // finish or when an exception leaves the block.
                using (IApiSession session = this.api.CreateSession())
                {
                    foreach (KeyValuePair<Type, EntityCollectionHolder> handler in this.HandlersByType)
                    {
                        foreach (CustomFieldDescriptor field in handler.Value.Entities)
                        {
                            // handler.Key is the entity type, so a definition created for this
                            // descriptor is applied to that type.
                            this.SyncCustomField(field, handler.Key, session);
                        }
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                SelfInstanceHolder059.Invoke(this.hostInterface, InterfaceTypes.LoggingLevel.Error, string.Format("Error completing entity sync with {0}. Error - {1}\n{2}", DeviceNameReader.Invoke(this.deviceData), exc.Message, exc.StackTrace));
                DeviceStatusReporter.Invoke(this.connectionStatus, InterfaceTypes.DeviceState.Disconnected, exc.Message);
                SelfInstanceHolder049.Invoke(this.hostInterface, EventFactory.Create(string.Format("Error completing entity sync with {0}. Error - {1}", DeviceNameReader.Invoke(this.deviceData), exc.Message), new List<InterfaceTypes.DeviceInfo>(), default(InterfaceTypes.EventCategory)));
                return false;
            }
        }

        /// <summary>
        /// Returns false, after raising a Configuration event, when the device name is blank or is
        /// already mapped to another device id. The first device to present a name claims it. For
        /// example, device A with name X adds X→A and passes, and a later check by A passes again.
        /// Device B with name X then finds A, which is not B, and fails.
        /// </summary>
        private bool ValidateUniqueName()
        {
            string deviceName = DeviceNameReader.Invoke(this.deviceData);
            if (string.IsNullOrWhiteSpace(deviceName))
            {
                SelfInstanceHolder049.Invoke(this.hostInterface, EventFactory.Create(string.Format("Can't check for duplicate UNC names. UNC Name is Null or blank."), new List<InterfaceTypes.DeviceInfo>(), InterfaceTypes.EventCategory.Configuration));
                return false;
            }

            Guid existingDeviceId;
            if (!DeviceGuidsByName.TryGetValue(deviceName, out existingDeviceId))
            {
                // item doesn't already exist, add it
                DeviceGuidsByName.Add(deviceName, this.deviceId);
                return true;
            }

            // A repeat check by the same device succeeds and leaves the map unchanged.
            if (existingDeviceId == this.deviceId)
            {
                // no dupickate, this is used by this device
                return true;
            }

            SelfInstanceHolder049.Invoke(this.hostInterface, EventFactory.Create(string.Format("Can't use UNC Name ({0}) on SALTO plugin because it is used in multiple instances.", deviceName), new List<InterfaceTypes.DeviceInfo>(), InterfaceTypes.EventCategory.Configuration));
            return false;
        }

        /// <summary>
        /// Looks up the existing definition by key identifier. An existing TextDropdown definition
        /// only gains the device name as a preset, and an existing definition of any other editor
        /// type is left untouched. When no definition exists, a new one is built, seeded according
        /// to its editor type, and saved.
        /// </summary>
        private void SyncCustomField(CustomFieldDescriptor field, Type entityType, IApiSession session)
        {
            CustomFieldDefinition definition = session.Query<CustomFieldDefinition>().Where(d => d.KeyIdentifier == field.CustomFieldKeyname).FirstOrDefault();

            // we already have the info, lets just cehck to see if we need to update it
            if (definition != null)
            {
                if (definition.EditorType == CustomFieldEditorType.TextDropdown)
                {
                    var deviceName = DeviceNameReader.Invoke(this.deviceData);

                    if (!string.IsNullOrWhiteSpace(deviceName))
                    {
                        // The match on preset text is exact and case-sensitive, so "Door" and
                        // "door" would both be kept. The definition is saved only when a preset
                        // was actually added.
                        if (!definition.EditorTextPresets.Select(preset => preset.Text).Contains(deviceName))
                        {
                            definition.EditorTextPresets.Add(new CustomFieldTextPreset
                            {
                                Text = deviceName
                            });
                            session.Save(definition);
                        }
                    }
                }

                return;
            }

            // The descriptor's description becomes the field's display name, and the comment is
            // always the same fixed text.
            var newDefinition = this.CreateCustomField(field.CustomFieldKeyname, field.CustomFieldDescription, "Custom added via salto plugin.", entityType, field.EditorType);
            var creationType = field.EditorType;
            switch (creationType)
            {
                // Toggle fields start with a default of false. Editor types other than Toggle and
                // TextDropdown get no default value and no presets.
                case CustomFieldEditorType.Toggle:
                    {
                        newDefinition.DefaultValue = false;
                        break;
                    }
                case CustomFieldEditorType.TextDropdown:
                    {
                        // Presets are added in the enumeration order of the Attributes keys. The
                        // device name, if not blank, is appended after them.
                        foreach (var optionText in field.Attributes.Keys)
                        {
                            newDefinition.EditorTextPresets.Add(new CustomFieldTextPreset
                            {
                                Text = optionText
                            });
                        }

                        var deviceName = DeviceNameReader.Invoke(this.deviceData);

                        if (!string.IsNullOrWhiteSpace(deviceName))
                        {
                            newDefinition.EditorTextPresets.Add(new CustomFieldTextPreset
                            {
                                Text = deviceName
                            });
                        }

                        break;
                    }
            }

            session.Save(newDefinition);
        }

        /// <summary>
        /// Only fills in the definition's properties; the caller decides when to save it.
        /// </summary>
        private CustomFieldDefinition CreateCustomField(string keyIdentifier, string name, string comment, Type applyTo, CustomFieldEditorType editorType)
        {
            CustomFieldDefinition definition = new CustomFieldDefinition();
            definition.KeyIdentifier = keyIdentifier;
            definition.Name = name;
            definition.SubCaption_Comment = comment;
            definition.ApplyTo = applyTo;
            definition.EditorType = editorType;
            return definition;
        }

        /// <summary>
        /// Each lookup takes the first descriptor under that handler type whose keyname matches.
        /// First throws if there is none, and the indexer throws if the type has no handler. The
        /// TimePeriod handler supplies two lists, told apart only by their keynames.
        /// </summary>
        private void SaveState()
        {
            this.stateData.UserEntries = this.HandlersByType[typeof(User)].Entities.Where(descriptor => descriptor.CustomFieldKeyname == CustomFieldDescriptor.UserKeyname).First().Entries;
            this.stateData.PermissionGroupEntries = this.HandlersByType[typeof(PermissionGroup)].Entities.Where(descriptor => descriptor.CustomFieldKeyname == CustomFieldDescriptor.PermissionGroupKeyname).First().Entries;
            this.stateData.DoorListEntries = this.HandlersByType[typeof(DoorList)].Entities.Where(descriptor => descriptor.CustomFieldKeyname == CustomFieldDescriptor.DoorListKeyname).First().Entries;
            this.stateData.DoorEntries = this.HandlersByType[typeof(Door)].Entities.Where(descriptor => descriptor.CustomFieldKeyname == CustomFieldDescriptor.DoorKeyname).First().Entries;
            this.stateData.TimezoneTableEntries = this.HandlersByType[typeof(TimePeriod)].Entities.Where(descriptor => descriptor.CustomFieldKeyname == CustomFieldDescriptor.TimezoneTableKeyname).First().Entries;
            this.stateData.TimedPeriodEntries = this.HandlersByType[typeof(TimePeriod)].Entities.Where(descriptor => descriptor.CustomFieldKeyname == CustomFieldDescriptor.TimedPeriodKeyname).First().Entries;

            string stateText = IntegrationSerializeHelper.SerializeItem<SaltoStateData>(this.stateData);

            // The serialized text is handed to the host together with deviceId, so each device
            // keeps its own state.
            SelfInstanceHolder052.Invoke(this.hostInterface, this.deviceId, stateText);
        }

        /// <summary>
        /// Blank stored text yields a fresh SaltoStateData. Text that fails to deserialize also
        /// yields a fresh state, because the exception is swallowed, so stored entries that cannot
        /// be read are silently replaced by the defaults of a new SaltoStateData.
        /// </summary>
        private void LoadState()
        {
            string stateText = StateTextReader.Invoke(this.hostInterface, this.deviceId);

            if (string.IsNullOrWhiteSpace(stateText))
            {
                // just load whole new state
                this.stateData = new SaltoStateData();
            }
            else
            {
                SaltoStateData loadedState;
                try
                {
                    loadedState = IntegrationSerializeHelper.DeserializeItem<SaltoStateData>(stateText);
                }
                catch (Exception)
                {
                    loadedState = new SaltoStateData();
                }

                this.stateData = loadedState;
            }

            // Mirrors SaveState's six mappings in the same order. A keyname added to or removed
            // from one method must be changed in the other, or entries would be lost between
            // saves.
            this.HandlersByType[typeof(User)].Entities.Where(descriptor => descriptor.CustomFieldKeyname == CustomFieldDescriptor.UserKeyname).First().Entries = this.stateData.UserEntries;
            this.HandlersByType[typeof(PermissionGroup)].Entities.Where(descriptor => descriptor.CustomFieldKeyname == CustomFieldDescriptor.PermissionGroupKeyname).First().Entries = this.stateData.PermissionGroupEntries;
            this.HandlersByType[typeof(DoorList)].Entities.Where(descriptor => descriptor.CustomFieldKeyname == CustomFieldDescriptor.DoorListKeyname).First().Entries = this.stateData.DoorListEntries;
            this.HandlersByType[typeof(Door)].Entities.Where(descriptor => descriptor.CustomFieldKeyname == CustomFieldDescriptor.DoorKeyname).First().Entries = this.stateData.DoorEntries;
            this.HandlersByType[typeof(TimePeriod)].Entities.Where(descriptor => descriptor.CustomFieldKeyname == CustomFieldDescriptor.TimezoneTableKeyname).First().Entries = this.stateData.TimezoneTableEntries;
            this.HandlersByType[typeof(TimePeriod)].Entities.Where(descriptor => descriptor.CustomFieldKeyname == CustomFieldDescriptor.TimedPeriodKeyname).First().Entries = this.stateData.TimedPeriodEntries;
        }

        #endregion
    }
}
