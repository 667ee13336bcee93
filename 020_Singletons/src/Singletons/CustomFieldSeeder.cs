/*
 * Creates or updates a fixed set of custom field definitions in the database and records each
 * definition's ID in a shared static map keyed by its code. Seed opens one ORM session and makes
 * one call per field through the thin GetField, GetBoolField, GetListField and GetEntityField
 * wrappers, each fixing an editor type. Each wrapper forwards to EnsureField, which looks the
 * field up by its key identifier. EnsureField inserts a new definition when none is found,
 * otherwise it updates only the properties that differ and saves only when something changed.
 * Errors for a single field are logged and skipped, so the remaining fields are still seeded, and
 * the session is disposed once all fields are done.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Logging;
using IXLAVO.ORM;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Singletons
{
    public static class CustomFieldSeeder
    {
        /// <summary>
        /// Maps a field code to the ID of its custom field definition, filled by Seed. Entries
        /// persist across Seed calls and are never cleared: a later run overwrites a key only when
        /// that field resolves, so a code whose lookup fails keeps any ID stored earlier.
        /// </summary>
        public static readonly Dictionary<string, int> FieldIds = new Dictionary<string, int>();

        /// <summary>
        /// Log category shared by every log call in this class, resolved once when the class is
        /// first used.
        /// </summary>
        private static readonly string LogCategory = ResourceStrings.FromMilliseconds(1571);
        /// <summary>
        /// Description given to most seeded fields; EnsureField stores it in the definition's
        /// Notes.
        /// </summary>
        private static readonly string DefaultDescription = ResourceStrings.FromMilliseconds(216065);

        /// <summary>
        /// Seeds every known field through one session; only failures outside the per-field blocks,
        /// such as GetSession throwing, reach the outer catch and propagate to the caller.
        /// </summary>
        public static void Seed(DatabaseManager databaseManager)
        {
            try
            {
                // This single session is passed to every EnsureField call below and disposed in
                // the finally block, so it must not be used after Seed returns.
                IXLAVO.ORM.ISession dm = databaseManager.GetSession();
                // The session is assigned before this try, so if GetSession throws, the finally
                // block is never entered and the outer catch handles the error.
                try
                {
                    try
                    {
                        // Each field gets its own try/catch, so an exception for one field is
                        // logged and seeding moves on to the next, and FieldIds is only updated
                        // for fields that resolved.
                        CustomFieldDefinition customFieldDefinition = GetListField(dm, "sPermissionGroup_EndDate", "Expiry Date", DefaultDescription, typeof(PermissionGroup),
                            new List<(string code, string value)>()
                        {
                            (ResourceStrings.FromMilliseconds(216084), ResourceStrings.FromMilliseconds(216113))
                            ,(ResourceStrings.FromMilliseconds(116651), ResourceStrings.FromMilliseconds(216162))
                            ,(ResourceStrings.FromMilliseconds(216199), ResourceStrings.FromMilliseconds(216244))
                            ,(ResourceStrings.FromMilliseconds(216293), ResourceStrings.FromMilliseconds(216342))
                            ,(ResourceStrings.FromMilliseconds(216395), ResourceStrings.FromMilliseconds(216426))
                        });
                        // EnsureField returns null when validation, lookup or creation fails, so
                        // no ID is recorded for this code in that case.
                        if (customFieldDefinition != null)
                        {
                            FieldIds["sPermissionGroup_EndDate"] = customFieldDefinition.ID;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Log.Write(LogLevel.Error, LogCategory, ex, ResourceStrings.FromMilliseconds(216457));
                    }

                    try
                    {
                        // Entity picker whose LinkedEntityType is set to the reader entity type,
                        // on creation and again on update if it differs.
                        CustomFieldDefinition customFieldDefinition = GetEntityField(dm, "sDoor_Cards", "Card Readers", DefaultDescription, typeof(Door), EntityType.eReader);
                        if (customFieldDefinition != null)
                        {
                            FieldIds["sDoor_Cards"] = customFieldDefinition.ID;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Log.Write(LogLevel.Error, LogCategory, ex, ResourceStrings.FromMilliseconds(216601));
                    }

                    try
                    {
                        // Each preset's value and display text are the same resource string, so
                        // the stored value and the shown text match.
                        CustomFieldDefinition customFieldDefinition = GetListField(dm, "sLiftFloorList_List", "Floors", ResourceStrings.FromMilliseconds(216723), typeof(LiftFloorList),
                            new List<(string, string)>() {
                                (ResourceStrings.FromMilliseconds(216750), ResourceStrings.FromMilliseconds(216750)),
                                (ResourceStrings.FromMilliseconds(216787), ResourceStrings.FromMilliseconds(216787))
                            }
                            );
                        if (customFieldDefinition != null)
                        {
                            FieldIds["sLiftFloorList_List"] = customFieldDefinition.ID;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Log.Write(LogLevel.Error, LogCategory, ex, ResourceStrings.FromMilliseconds(216816));
                    }

                    try
                    {
                        // An empty but non-null preset list adds no presets on creation and adds
                        // or changes none on update, yet still counts as "presets given" for the
                        // filter check in EnsureField.
                        CustomFieldDefinition customFieldDefinition = GetListField(dm, "sLiftFloor_Escort", "Escort required", DefaultDescription, typeof(LiftFloor),
                            new List<ValueTuple<string, string>>(
                                ))
                            ;
                        if (customFieldDefinition != null)
                        {
                            FieldIds["sLiftFloor_Escort"] = customFieldDefinition.ID;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Log.Write(LogLevel.Error, LogCategory, ex, ResourceStrings.FromMilliseconds(216962));
                    }

                    try
                    {
                        // Plain text field: no linked entity, no presets and no default value.
                        CustomFieldDefinition customFieldDefinition = GetField(dm, "sLiftFloor_MFOverride", "Override Dual Presentation", DefaultDescription, typeof(LiftFloor));
                        if (customFieldDefinition != null)
                        {
                            FieldIds["sLiftFloor_MFOverride"] = customFieldDefinition.ID;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Log.Write(LogLevel.Error, LogCategory, ex, ResourceStrings.FromMilliseconds(217120));
                    }

                    try
                    {
                        CustomFieldDefinition customFieldDefinition = GetField(dm, "sLiftFloor_GrantStep", "Integriti Grant Step", DefaultDescription, typeof(LiftFloor));
                        if (customFieldDefinition != null)
                        {
                            FieldIds["sLiftFloor_GrantStep"] = customFieldDefinition.ID;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Log.Write(LogLevel.Error, LogCategory, ex, ResourceStrings.FromMilliseconds(217270));
                    }

                    try
                    {
                        CustomFieldDefinition customFieldDefinition = GetField(dm, "sLiftFloor_DelayS", "Delay Lock (s)", DefaultDescription, typeof(LiftFloor));
                        if (customFieldDefinition != null)
                        {
                            FieldIds["sLiftFloor_DelayS"] = customFieldDefinition.ID;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Log.Write(LogLevel.Error, LogCategory, ex, ResourceStrings.FromMilliseconds(217424));
                    }

                    try
                    {
                        CustomFieldDefinition customFieldDefinition = GetField(dm, "sLiftCar_LastUser", "Display Name", DefaultDescription, typeof(LiftCar));
                        if (customFieldDefinition != null)
                        {
                            FieldIds["sLiftCar_LastUser"] = customFieldDefinition.ID;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Log.Write(LogLevel.Error, LogCategory, ex, ResourceStrings.FromMilliseconds(217584));
                    }

                    try
                    {
                        // The code is read from a resource string, and the same call is repeated
                        // as the FieldIds key below so that the stored key matches the code used
                        // here.
                        CustomFieldDefinition customFieldDefinition = GetBoolField(dm, ResourceStrings.FromMilliseconds(125114), ResourceStrings.FromMilliseconds(217677), DefaultDescription, typeof(User), false, ResourceStrings.FromMilliseconds(217740));
                        if (customFieldDefinition != null)
                        {
                            FieldIds[ResourceStrings.FromMilliseconds(125114)] = customFieldDefinition.ID;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Log.Write(LogLevel.Error, LogCategory, ex, ResourceStrings.FromMilliseconds(217960));
                    }

                    try
                    {
                        // Passing true makes the checkbox default 1; an existing definition whose
                        // default converts to anything other than 1 is updated to 1.
                        CustomFieldDefinition customFieldDefinition = GetBoolField(dm, "sUser_Escort", "Escort", DefaultDescription, typeof(User), true, ResourceStrings.FromMilliseconds(218092));
                        if (customFieldDefinition != null)
                        {
                            FieldIds["sUser_Escort"] = customFieldDefinition.ID;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Log.Write(LogLevel.Error, LogCategory, ex, ResourceStrings.FromMilliseconds(218226));
                    }

                    try
                    {

                        // The last argument becomes the text default, which on update is applied
                        // after the checkbox value and so ends up as the stored default.
                        CustomFieldDefinition customFieldDefinition = GetBoolField(dm, "sUser_FirstName", "Forename", DefaultDescription, typeof(User), false, ResourceStrings.FromMilliseconds(218360));
                        if (customFieldDefinition != null)
                        {
                            FieldIds["sUser_FirstName"] = customFieldDefinition.ID;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Log.Write(LogLevel.Error, LogCategory, ex, ResourceStrings.FromMilliseconds(218475));
                    }

                    try
                    {
                        CustomFieldDefinition customFieldDefinition = GetField(dm, "sUser_Email", "Email", DefaultDescription, typeof(User));
                        if (customFieldDefinition != null)
                        {
                            FieldIds["sUser_Email"] = customFieldDefinition.ID;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Log.Write(LogLevel.Error, LogCategory, ex, ResourceStrings.FromMilliseconds(218627));
                    }

                    try
                    {
                        // Each tuple is (stored value, display text). On update, an existing
                        // preset with a matching value keeps its value and only has its display
                        // text re-synced, so changing the first element adds a new preset instead.
                        CustomFieldDefinition customFieldDefinition = GetListField(dm, "sCardTemplate_ImageTemplateNo", "Integriti ImageTemplate", DefaultDescription, typeof(CardTemplate),
                            new List<ValueTuple<string, string>>() {
                                new ValueTuple<string, string>("No Image", "No Image")
                                , new ValueTuple<string, string>("Large Image", "Large Image")
                                , new ValueTuple<string, string>("Large Image With Info", "Large Image With Info")
                                , new ValueTuple<string, string>("Large Image With Bacground", "Large Image With Background")

                            });
                        if (customFieldDefinition != null)
                        {
                            FieldIds["sCardTemplate_ImageTemplateNo"] = customFieldDefinition.ID;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Log.Write(LogLevel.Error, LogCategory, ex, ResourceStrings.FromMilliseconds(218848));
                    }

                    try
                    {
                        CustomFieldDefinition customFieldDefinition = GetField(dm, "sLiftFloor_ScheduleNo", "Schedule", DefaultDescription, typeof(LiftFloorList));
                        if (customFieldDefinition != null)
                        {
                            FieldIds["sLiftFloor_ScheduleNo"] = customFieldDefinition.ID;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Log.Write(LogLevel.Error, LogCategory, ex, ResourceStrings.FromMilliseconds(219040));
                    }

                    try
                    {
                        // An empty description is passed here, so Notes is stored as an empty
                        // string instead of DefaultDescription.
                        CustomFieldDefinition customFieldDefinition = GetField(dm, "sUser_PermissionGroupNo", "Permission Group", "", typeof(User));
                        if (customFieldDefinition != null)
                        {
                            FieldIds["sUser_PermissionGroupNo"] = customFieldDefinition.ID;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Log.Write(LogLevel.Error, LogCategory, ex, ResourceStrings.FromMilliseconds(219200));
                    }

                    try
                    {
                        // Entity picker on Door that is linked to the door entity type instead of
                        // readers.
                        CustomFieldDefinition customFieldDefinition = GetEntityField(dm, "sDoor_Delay", "Delay Lock (s)", DefaultDescription, typeof(Door), EntityType.eDoor);
                        if (customFieldDefinition != null)
                        {
                            FieldIds["sDoor_Delay"] = customFieldDefinition.ID;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Log.Write(LogLevel.Error, LogCategory, ex, ResourceStrings.FromMilliseconds(219346));
                    }

                    try
                    {
                        CustomFieldDefinition customFieldDefinition = GetField(dm, "sLiftCar_Type", "Car Type", DefaultDescription, typeof(LiftCar));
                        if (customFieldDefinition != null)
                        {
                            FieldIds["sLiftCar_Type"] = customFieldDefinition.ID;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Log.Write(LogLevel.Error, LogCategory, ex, ResourceStrings.FromMilliseconds(219518));
                    }

                    try
                    {
                        CustomFieldDefinition customFieldDefinition = GetField(dm, "sDoorType_Num", "Number Of Doors", DefaultDescription, typeof(DoorType));
                        if (customFieldDefinition != null)
                        {
                            FieldIds["sDoorType_Num"] = customFieldDefinition.ID;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Log.Write(LogLevel.Error, LogCategory, ex, ResourceStrings.FromMilliseconds(219680));
                    }

                    // The count covers every key in FieldIds, including keys left over from
                    // earlier Seed calls.
                    Log.Write(LogLevel.Info, LogCategory, string.Format("CustomFields Found: {0}", FieldIds.Count));
                }
                finally
                {
                    // Runs whether or not the per-field blocks succeeded, releasing the session
                    // after all fields are processed.
                    if (dm != null)
                    {
                        dm.Dispose();
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.Write(LogLevel.Error, LogCategory, ex, ResourceStrings.FromMilliseconds(219898));
                // Rethrows with the original stack trace after logging, so callers still see
                // session-level failures.
                throw;
            }
        }

        /// <summary>
        /// Text-editor field with no linked entity, presets, default value or filter.
        /// </summary>
        public static CustomFieldDefinition GetField(IXLAVO.ORM.ISession session, string code, string name, string description, System.Type entityType)
        {
            return EnsureField(session, code, name, description, entityType, CustomFieldEditorType.eText, default, null, default, null, null);
        }

        /// <summary>
        /// Checkbox field; rolebyvalue becomes the default (true gives 1, false gives 0, null
        /// leaves it unset), and presetquery is forwarded as the text default.
        /// </summary>
        public static CustomFieldDefinition GetBoolField(IXLAVO.ORM.ISession session, string code, string name, string description, System.Type entityType, bool? rolebyvalue = default, string presetquery = null)
        {
            return EnsureField(session, code, name, description, entityType, CustomFieldEditorType.eCheckBox, default, null, rolebyvalue, presetquery, null);
        }

        /// <summary>
        /// Picker-select field built from (value, display text) presets. datefilter is used as the
        /// default value only when a new definition is created with a non-null preset list and is
        /// ignored on update.
        /// </summary>
        public static CustomFieldDefinition GetListField(IXLAVO.ORM.ISession session, string code, string name, string description, System.Type entityType, IEnumerable<(string code, string name)> presets, string datefilter = null)
        {
            return EnsureField(session, code, name, description, entityType, CustomFieldEditorType.eIntegritiCustomFieldPickerSelect, default, presets, default, null, datefilter);
        }

        /// <summary>
        /// Entity-picker field whose LinkedEntityType is set to relatedEntityType.
        /// </summary>
        public static CustomFieldDefinition GetEntityField(IXLAVO.ORM.ISession session, string code, string name, string description, System.Type entityType, EntityType relatedEntityType)
        {
            return EnsureField(session, code, name, description, entityType, CustomFieldEditorType.eIntegritiEntityPicker, relatedEntityType, null, default, null, null);
        }

        /// <summary>
        /// Finds the definition whose KeyIdentifier equals code, then creates it or reconciles it
        /// with the arguments. Returns null on invalid input, a failed lookup or a failed insert;
        /// on an update failure it returns the fetched object, which may hold unsaved in-memory
        /// changes.
        /// </summary>
        public static CustomFieldDefinition EnsureField(IXLAVO.ORM.ISession session, string code, string name, string description, System.Type entityType, CustomFieldEditorType editorType, EntityType? relatedEntityType, IEnumerable<(string code, string name)> presets, bool? intValue = default, string textValue = null, string filter = null)
        {
            // Without a session nothing can be queried, so the call logs an error and returns null
            // instead of throwing.
            if (session == null)
            {
                Log.Write(LogLevel.Error, LogCategory, "session must be valid new CreateCustomField");
                return null;
            }

            // The code is the lookup key, so a null or empty code returns null before any query
            // runs.
            if (string.IsNullOrEmpty(code))
            {
                Log.Write(LogLevel.Error, LogCategory, "code must be valid new CreateCustomField");
                return null;
            }
            CustomFieldDefinition field = null;

            try
            {
                // Matches on the KeyIdentifier column; a null result sends control to the creation
                // branch below.
                field = session.CreateQuery<IXLAVO.Integriti.DbObjects.CustomFieldDefinition>().Where(Filter.Equal("KeyIdentifier", code)).FirstResult();
            }
            catch (System.Exception ex)
            {
                // A failed query returns null without attempting creation, so a field is never
                // inserted when its existence could not be checked.
                Log.Write(LogLevel.Error, LogCategory, ex, "Could not get field as field does not exist: {0}", code);
                return null;
            }

            if (field == null)
            {
                try
                {
                    // A null description becomes an empty string, and textValue is applied first
                    // as the default, which the filter and checkbox steps below may overwrite.
                    var customFieldDefinition = new CustomFieldDefinition()
                    {
                        Name = name,
                        KeyIdentifier = code,
                        Notes = description ?? string.Empty,
                        FieldType = editorType,
                        EntityType = entityType,
                        DefaultValue = textValue,
                    };

                    // LinkedEntityType is set only when a related type is supplied, so the
                    // non-entity wrappers leave it at its default.
                    if (relatedEntityType.HasValue)
                    {
                        customFieldDefinition.LinkedEntityType = relatedEntityType.Value;
                    }

                    // On creation, presets are added for any editor type whenever a list is
                    // passed, not only for picker-select fields.
                    if (presets != null)
                    {
                        // The first tuple element is the stored value and the second is the
                        // display text; for example ("No Image", "No Image") adds a preset with
                        // value and text both "No Image".
                        foreach ((var value, var presetname) in presets)
                        {
                            // Entries with a null or empty value are skipped entirely, and a null
                            // display text falls back to the value.
                            if (!string.IsNullOrEmpty(value))
                            {
                                var list = customFieldDefinition.Presets;
                                var preset = new IXLAVO.Integriti.DbObjects.CustomFieldTextPreset();
                                preset.Value = value;
                                preset.DisplayText = presetname ?? value;
                                list.Add(preset);
                            }
                        }

                        // The filter replaces the default value only for picker-select fields; for
                        // example GetListField with datefilter "x" stores "x" as DefaultValue.
                        if (editorType == CustomFieldEditorType.eIntegritiCustomFieldPickerSelect)
                        {
                            if (!string.IsNullOrEmpty(filter))
                            {
                                customFieldDefinition.DefaultValue = filter;
                            }
                        }
                    }

                    // Checkbox defaults are stored as integers: true gives 1 and false gives 0,
                    // overriding any textValue set above.
                    if (editorType == CustomFieldEditorType.eCheckBox)
                    {
                        if (intValue.HasValue)
                        {
                            customFieldDefinition.DefaultValue = intValue.Value ? 1 : 0;
                        }
                    }

                    // The new definition is saved only after all properties and presets are set,
                    // so one Save writes the complete record.
                    session.Save(customFieldDefinition);
                    // Arguments are reordered by the placeholders, so the message reads
                    // code-name-editorType, for example "sUser_Email-Email-eText".
                    Log.Write(LogLevel.Info, LogCategory, "CustomField Created: {1}-{0}-{2}", name, code, editorType);
                    return customFieldDefinition;
                }
                catch (System.Exception ex)
                {
                    // A failed insert returns null, so Seed records no ID for this code.
                    Log.Write(LogLevel.Error, LogCategory, ex, "Failed creating new CustomFieldDefinition {0} {1}", name ?? "-No code-", code);
                    return null;
                }
            }
            else
            {
                try
                {
                    // Each property is compared with the requested value and only overwritten when
                    // it differs, and changed decides whether a Save happens at all.
                    var changed = false;
                    if (field.Name != name)
                    {
                        field.Name = name;
                        changed = true;
                    }

                    // The comparison uses the raw description, but a null description is stored as
                    // an empty string.
                    if (field.Notes != description)
                    {
                        field.Notes = description ?? string.Empty;
                        changed = true;
                    }

                    if (field.FieldType != editorType)
                    {
                        field.FieldType = editorType;
                        changed = true;
                    }

                    if (field.EntityType != entityType)
                    {
                        field.EntityType = entityType;
                        changed = true;
                    }
                    // A null relatedEntityType leaves any existing link untouched instead of
                    // clearing it.
                    if (relatedEntityType.HasValue)
                    {
                        if (field.LinkedEntityType != relatedEntityType.Value)
                        {
                            field.LinkedEntityType = relatedEntityType.Value;
                            changed = true;
                        }
                    }

                    if (editorType == CustomFieldEditorType.eCheckBox)
                    {
                        if (intValue.HasValue)
                        {
                            // The stored default is converted to int before comparing, so a stored
                            // 1 matches true and a stored 0 matches false; a null default always
                            // counts as changed.
                            int intVal = intValue.Value ? 1 : 0;
                            if (field.DefaultValue == null || Convert.ToInt32(field.DefaultValue) != intVal)
                            {
                                field.DefaultValue = intVal;
                                changed = true;
                            }
                        }
                    }

                    // Applied after the checkbox step, so on update a non-blank textValue becomes
                    // the stored default even for checkbox fields; blank or whitespace text leaves
                    // the default as it is.
                    if (!string.IsNullOrWhiteSpace(textValue))
                    {
                        if (field.DefaultValue != textValue)
                        {
                            field.DefaultValue = textValue;
                            changed = true;
                        }
                    }

                    // Presets are merged only for picker-select fields; other editor types ignore
                    // presets on update.
                    if (editorType == CustomFieldEditorType.eIntegritiCustomFieldPickerSelect && presets != null)
                    {
                        // Indexes existing presets by value, skipping null entries and empty
                        // values. Two existing presets with the same value make ToDictionary
                        // throw, and the catch below then returns the field unsaved.
                        var existingPresets = (field.Presets ?? Enumerable.Empty<CustomFieldTextPreset>())
                            .Where(c => !string.IsNullOrEmpty(c?.Value))
                            .ToDictionary(c => c.Value, c => c);

                        foreach ((var value, var presetname) in presets)
                        {
                            if (!string.IsNullOrEmpty(value))
                            {
                                // A preset is added for each new value, and an existing value only
                                // has its display text updated. Presets missing from the argument
                                // are never removed.
                                if (!existingPresets.TryGetValue(value, out var existingPreset))
                                {
                                    var list = field.Presets;
                                    var preset = new IXLAVO.Integriti.DbObjects.CustomFieldTextPreset();
                                    preset.Value = value;
                                    preset.DisplayText = presetname ?? value;
                                    list.Add(preset);
                                    changed = true;
                                }
                                else if (existingPreset.DisplayText != presetname)
                                {
                                    existingPreset.DisplayText = presetname;
                                    changed = true;
                                }
                            }
                        }
                    }

                    // Saving only on change means that re-running Seed on an unchanged database
                    // writes nothing for this field.
                    if (changed)
                    {
                        session.Save(field);
                        Log.Write(LogLevel.Info, LogCategory, "CustomField Updated: {0} {1}", name, code);
                    }

                    return field;
                }
                catch (System.Exception ex)
                {
                    // The fetched field is still returned, so Seed records its ID even though the
                    // update was not saved.
                    Log.Write(LogLevel.Error, LogCategory, ex, "Failed creating new CustomField {0} {1}", name ?? "-No code-", code);
                    return field;
                }
            }
        }
    }
}
