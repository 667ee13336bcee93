/*
 * Builds text presets from a list of strings, appends them to a custom field definition and saves
 * that definition through the given session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;

namespace Singletons
{
    public partial class LiftFloorSync
    {
        /// <summary>
        /// Throws if the definition is null; otherwise returns the same definition instance it was
        /// given.
        /// </summary>
        private static CustomFieldDefinition SetTextPresets(
            ISession session,
            CustomFieldDefinition cfd,
            IEnumerable<string> presetEntries
        )
        {
            if (cfd == null)
                throw new IntegritiServerException("Fatal Error! The Door Defintion cannot be found!");

            // Entries are trimmed, and null or blank ones are dropped; case-insensitive duplicates
            // keep their first spelling, so [" Lobby ", "LOBBY", null] yields one preset "Lobby"
            // used as both value and display text.
            var textPresets = (presetEntries ?? Array.Empty<string>()).Select(x => (x ?? string.Empty).Trim()).Where(x => !string.IsNullOrEmpty(x))
                .Distinct(StringComparer.OrdinalIgnoreCase).Select(
                    x =>
                    {
                        var field = new CustomFieldTextPreset ();

                        field.Value = x;
                        field.DisplayText = x;

                        return field;
                    }).ToList();

            //Add to existing door textpresets
            cfd.Presets.AddRange(textPresets);

            // The save comes after the append so that the new presets are stored with the
            // definition.
            session.Save(cfd);

            return cfd;
        }
    }
}
