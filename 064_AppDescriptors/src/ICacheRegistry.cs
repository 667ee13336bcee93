using System;
using System.Collections.Generic;

using DevExpress.Utils;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert.AlertDefinition;
using IXLAVO.ORM;

namespace App.Descriptors
{
    /// <summary>
    /// Lookup contract for descriptors, commands and shared icons; implementations back every
    /// member, so callers get descriptors through this rather than building their own.
    /// </summary>
    public interface ICacheRegistry
    {
        #region Methods

        EntityDescriptor FindEntity(Type type);

        /// <summary>
        /// Takes a record instance, while ListItems takes only a type.
        /// </summary>
        IEnumerable<CommandDescriptor> GetLinks(DBObject dbObject);

        CommandRegistry GetDefinition(Type type);

        IEnumerable<CommandDescriptor> ListItems(Type type);

        #endregion

        #region Properties

        List<EntityDescriptor> Entities { get; }

        ImageCollection Images16x16 { get; }

        ImageCollection Images32x32 { get; }

        /// <summary>
        /// The generic argument is the key type: one icon set per IconType.
        /// </summary>
        ImageCache<IconType> AlertImages { get; }

        ImageCache<ActionType> ActionImages { get; }

        ImageCache<ReaderHardwareType> ReaderImages { get; }

        List<CustomFieldDefinition> CustomFieldCache { get; }

        #endregion
    }
}
