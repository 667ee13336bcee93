using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Integriti.VectorGraphics;

namespace IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements
{
    /// <summary>
    /// An element format that carries a snapshot of an element's linked items or of its actions and
    /// commands, so a change of them can be undone and redone like any other format change.
    /// </summary>
    public class LinkedItemFormat : ElementFormat
    {
        public ElementDetailsLinkedItemsFormat ElementDetailsLinkedItemsUpdate { get; set; }

        public ElementActionAndCommandFormat ElementDetailsActionAndCommandUpdate { get; set; }

        public class ElementDetailsLinkedItemsFormat
        {
            public bool IsMultiItem { get; set; }

            public DBObject AssociatedObject { get; set; }

            public SchematicBaseElementPresenter ElementPresenter { get; set; }

            public List<SchematicObjectInfo> AssociatedObjects { get; } = new List<SchematicObjectInfo>();
        }

        public class ElementActionAndCommandFormat
        {
            public bool ActionsRequireCredentials { get; set; }

            public bool ActionsRequireValidation { get; set; }

            public MouseActionMode MouseActionMode { get; set; }

            public Guid SingleClickActionId { get; set; }

            public Guid MouseDownActionId { get; set; }

            public Guid MouseUpActionId { get; set; }

            public int RepeatedActionFrequency { get; set; }

            public List<CustomAction> CommandList { get; } = new List<CustomAction>();
        }
    }
}
