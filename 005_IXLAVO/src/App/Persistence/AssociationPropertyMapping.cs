/*
 * Describes a property that links one entity to another entity or to a collection of them. The
 * constructor reads the link settings from attributes once: relation type, target and collection
 * types, cascade rules, composition and whether loading is delayed. The target entity's mapping
 * arrives later through SetTargetEntityMapping. Queries call NeedsLazyLoad to decide whether to
 * fetch the value now or later.
 */
using System;
using System.Reflection;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Query;
using IXLAVO.Util;

namespace App.Persistence
{
    internal abstract class AssociationPropertyMapping : PropertyMapping
    {
        internal AssociationPropertyMapping(EntityMapping mapping, ORMPropertyInfo propertyAccessor)
            : base(mapping, propertyAccessor)
        {
            // The property must carry an AssociationAttribute; if none is found, the next line
            // throws a NullReferenceException.
            AssociationAttribute assocAttribute = AttributeHelper.GetFirstCustomAttribute<AssociationAttribute>(propertyAccessor.PropertyInfo, true);
            this.NotNull = assocAttribute.NotNull;
            this.RelationType = assocAttribute.RelationType;
            this.TargetType = propertyAccessor.TargetType;
            this.CollectionType = propertyAccessor.CollectionType;
            this.CascadeDelete = assocAttribute.CascadeDelete;
            this.CascadeUpdate = assocAttribute.CascadeUpdate;

            this.IsComposition = AttributeHelper.HasCustomAttribute<CompositionAttribute>(propertyAccessor.PropertyInfo, true);
            DelayLoadAttribute delayLoadAttr = AttributeHelper.GetFirstCustomAttribute<DelayLoadAttribute>(propertyAccessor.PropertyInfo, true);
            DelayLoadAttribute dlClassAttr = AttributeHelper.GetFirstCustomAttribute<DelayLoadAttribute>(propertyAccessor.PropertyInfo.PropertyType, true);

            // Delay-load precedence: an attribute on the property wins, then one on the property's
            // declared type; with neither, compositions load eagerly and plain associations load
            // lazily. Example: a composition with neither attribute gets DelayLoad false.
            this.DelayLoad = !IsComposition;
            if (delayLoadAttr != null)
                DelayLoad = delayLoadAttr.DelayLoad;
            else if (dlClassAttr != null)
                DelayLoad = dlClassAttr.DelayLoad;
        }

        public RelationType RelationType { get; private set; }

        public CollectionType CollectionType { get; private set; }

        public Type TargetType { get; private set; }

        /// <summary>
        /// Stays null until SetTargetEntityMapping is called.
        /// </summary>
        public EntityMapping TargetEntityMapping { get; private set; }
        public bool IsComposition { get; private set; }

        public CascadeType CascadeDelete { get; protected set; }

        public CascadeType CascadeUpdate { get; protected set; }

        public bool NeedsLazyLoad(QParams Params)
        {
            // True only when the property is delay-loaded and the query parameters do not
            // explicitly include it.
            return DelayLoad && !Params.IsPropertyIncluded(this);
        }

        bool DelayLoad { get; set; }

        public bool NotNull { get; private set; }

        public override void SetPropertyValue(object instance, object value)
        {
            // A null for a composition is ignored, so the existing owned value stays and the
            // property is not marked loaded.
            if (value == null && IsComposition) return;
            base.SetPropertyValue(instance, value);
        }

        internal virtual void SetTargetEntityMapping(EntityMapping mapping)
        {
            TargetEntityMapping = mapping;
        }
    }
}
