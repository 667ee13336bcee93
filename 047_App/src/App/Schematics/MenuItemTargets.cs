/*
 * Menu item targets derived from EntityTarget, each overriding Execute and, where needed,
 * IsVisible. The adapters run delegates passed to their constructors, either on the Entity or
 * Entitys set by the caller or on no argument. The permission items decide visibility from the
 * client session's type or feature permissions. When run, they open an entity list panel or a
 * named filtered list through ClientMetadataHolder.Instance, so that holder must be initialized
 * first or Instance throws. Holding Ctrl at the moment Execute runs requests a split view.
 */
using System;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.ORM;

namespace App.Schematics
{
    public abstract class EntityBaseItem : EntityTarget
    {
        protected EntityBaseItem()
        {
        }

        /// <summary>
        /// Set by the caller after construction; SingleActionHandler passes it to its delegate when
        /// executed.
        /// </summary>
        public DBObject Entity { get; set; }
    }

    public abstract class EntityCollectionBase : EntityTarget
    {
        protected EntityCollectionBase()
        {
        }

        /// <summary>
        /// ActionAdapter passes this collection to its delegate as is and ignores Entity.
        /// </summary>
        public System.Collections.Generic.IEnumerable<DBObject> Entitys { get; set; }

        public DBObject Entity { get; set; }
    }

    /// <summary>Runs an action on the selected records.</summary>
    public class ActionAdapter : EntityCollectionBase
    {
        private readonly System.Action<System.Collections.Generic.IEnumerable<DBObject>> _action;

        public ActionAdapter(System.Action<System.Collections.Generic.IEnumerable<DBObject>> action)
        {
            _action = action;
        }

        public override void Execute()
        {
            // Whatever Entitys holds when Execute runs is passed to the delegate, including null
            // if it was never set.
            _action(Entitys);
        }
    }

    /// <summary>Runs an action on the one record it was chosen for.</summary>
    public class SingleActionHandler : EntityBaseItem
    {
        private readonly System.Action<DBObject> _action;

        public SingleActionHandler(System.Action<DBObject> action)
        {
            _action = action;
        }

        public override void Execute()
        {
            _action(Entity);
        }
    }

    /// <summary>Runs an action; shown only while its condition holds.</summary>
    public class ConditionalCommand : EntityTarget
    {
        private readonly Func<bool> _condition;
        private readonly System.Action _action;

        public ConditionalCommand(Func<bool> condition, System.Action action)
        {
            _condition = condition;
            _action = action;
        }

        public override bool IsVisible
        {
            // The condition is evaluated on every read, so visibility follows the current state
            // rather than the state at construction.
            get { return _condition(); }
        }

        public override void Execute()
        {
            _action();
        }
    }

    public class TypePermissionItem : EntityTarget
    {
        private Type _entityType;
        private Func<bool> _additionalCheck;

        public TypePermissionItem(Type entityType, Func<bool> additionalCheck)
        {
            // The type is checked at construction, so a type that does not implement
            // IPermissionableObject fails when the item is built, not when it is clicked. For
            // example, typeof(string) throws ArgumentException.
            if (!typeof(IPermissionableObject).IsAssignableFrom(entityType))
            {
                throw new ArgumentException(string.Format("{0} is not a descendant of {1}", entityType.Name, typeof(IPermissionableObject).Name));
            }
            _entityType = entityType;
            _additionalCheck = additionalCheck;
        }

        public override bool IsVisible
        {
            get
            {
                bool canView = ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(_entityType).View;
                // The additional check is consulted only when View is granted. With no view
                // permission the item is hidden. With view permission and no check it is shown.
                // Otherwise the check decides.
                if (!canView || _additionalCheck == null)
                {
                    return canView;
                }
                return _additionalCheck();
            }
        }

        public override void Execute()
        {
            // Control.ModifierKeys is read at the moment Execute runs, so Ctrl held during the
            // click turns on split view.
            bool splitViewEnabled = Control.ModifierKeys.HasFlag(Keys.Control);
            ClientMetadataHolder.Instance.OpenEntityListPanel(_entityType, splitViewEnabled, false);
        }
    }

    public class FeaturePermissionItem : EntityTarget
    {
        private Predicate<FeaturePermissions> _featureCheck;
        private Type _entityType;

        public FeaturePermissionItem(Type entityType, Predicate<FeaturePermissions> featureCheck)
        {
            _entityType = entityType;
            _featureCheck = featureCheck;
        }

        public override bool IsVisible
        {
            get
            {
                // A null featureCheck leaves the item always visible. Unlike TypePermissionItem,
                // no type view permission is consulted.
                return _featureCheck == null || ClientContext.ClientSession.Permissions.IsFeaturePermitted(_featureCheck);
            }
        }

        public override void Execute()
        {
            bool splitViewEnabled = Control.ModifierKeys.HasFlag(Keys.Control);
            ClientMetadataHolder.Instance.OpenEntityListPanel(_entityType, splitViewEnabled, false);
        }
    }

    public class FeatureOrListPermissionItem : EntityTarget
    {
        private Predicate<FeaturePermissions> _featureCheck;
        private string _filteredListName;

        public FeatureOrListPermissionItem(string filteredListName, Predicate<FeaturePermissions> featureCheck)
        {
            _filteredListName = filteredListName;
            _featureCheck = featureCheck;
        }

        public override bool IsVisible
        {
            get
            {
                // A feature check, when given, decides alone, and the filtered list lookup is
                // skipped.
                if (_featureCheck != null)
                {
                    return ClientContext.ClientSession.Permissions.IsFeaturePermitted(_featureCheck);
                }
                FilteredEntityList filteredList = null;
                // A name missing from MapFilteredEntityLists leaves the item visible. Otherwise
                // the View permission for that list's entity type decides. The short-circuit means
                // ForType is reached only when TryGetValue has returned the list.
                return !ClientMetadataHolder.Instance.MapFilteredEntityLists.TryGetValue(_filteredListName, out filteredList) ||
                       ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(filteredList.EntityType).View;
            }
        }

        public override void Execute()
        {
            bool splitViewEnabled = Control.ModifierKeys.HasFlag(Keys.Control);
            // The list is opened by its name, not by an entity type.
            ClientMetadataHolder.Instance.OpenFilteredEntityListPanel(_filteredListName, splitViewEnabled);
        }
    }
}
