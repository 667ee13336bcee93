/*
 * Holds one SchematicStateModel per keyword for an item built from several entities. It also
 * builds flat property descriptors that place each entity's state properties under that entity's
 * keyword.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace IXLAVO.Integriti.Client.UI.Modules.Schematics.StateManagement
{
    public class SchematicMultiItemStateModel
    {
        private Dictionary<string, SchematicStateModel> m_stateKeywordMap = new Dictionary<string, SchematicStateModel>();

        public SchematicMultiItemStateModel()
        {
        }

        public void Add(string keyword, SchematicStateModel model)
        {
            // The indexer is used, so adding an existing keyword replaces its earlier model
            // instead of throwing.
            m_stateKeywordMap[keyword] = model;
        }

        /// <summary>
        /// Returns null for a keyword that was never added.
        /// </summary>
        public SchematicStateModel GetStateModel(string keyName)
        {
            SchematicStateModel obj = null;
            if (m_stateKeywordMap.TryGetValue(keyName, out obj))
            {
                return obj;
            }
            return null;
        }


        public static List<PropertyDescriptor> GetPropertyDescriptors(List<IXLAVO.Integriti.DbObjects.SchematicMapMultiItemEntity> types)
        {
            var ret = new List<PropertyDescriptor>();
            foreach (var type in types)
            {
                foreach (var dt in SchematicStateModel.GetPropertyDescriptors(type.EntityType))
                {
                    // For KeyName "Door" and a descriptor named "State.Summary", the name becomes
                    // "Door.State.Summary". The display name then becomes "Door - " followed by
                    // the descriptor's current display name.
                    var r = new IXLAVO.Util.DynamicPropertyDescriptor($"{type.KeyName}.{dt.Name}", dt.PropertyType, dt.Attributes.Cast<Attribute>().ToArray(), false);
                    r.UpdateDisplayName($"{type.KeyName} - {r.DisplayName}");

                    ret.Add(r);
                }
            }
            return ret;
        }
    }
}
