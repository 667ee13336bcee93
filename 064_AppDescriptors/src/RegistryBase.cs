/*
 * Declares a registry contract that maps types to entity and command information, returns commands
 * for a type or for a single record, and exposes shared image collections, typed image caches and
 * a custom field list.
 */
using System;
using System.Collections.Generic;

using DevExpress.Utils;

using IXLAVO.Integriti.DbObjects;
using static IXLAVO.Integriti.DbObjects.Alert.AlertDefinition;
using IXLAVO.ORM;

namespace App.Schematics
{
    public interface RegistryBase
    {
        #region Methods

        EntityInfo GetTypeInfo(Type type);

        /// <summary>
        /// Takes a record instance, while GetStaticCommands takes only a type.
        /// </summary>
        IEnumerable<CommandDefinition> GetInstanceCommands(DBObject dbObject);

        CommandRegistry GetCommandInfo(Type type);

        IEnumerable<CommandDefinition> GetStaticCommands(Type type);

        #endregion

        #region Properties

        List<EntityInfo> Entities { get; }

        ImageCollection Images16x16 { get; }

        ImageCollection Images32x32 { get; }

        /// <summary>
        /// Each image cache is keyed by its own enum type, so alert, action and reader images are
        /// looked up separately.
        /// </summary>
        ImageCache<IconType> AlertImages { get; }

        ImageCache<ActionType> ActionImages { get; }

        ImageCache<ReaderHardwareType> ReaderImages { get; }

        List<CustomFieldDefinition> CustomFieldCache { get; }

        #endregion
    }
}
