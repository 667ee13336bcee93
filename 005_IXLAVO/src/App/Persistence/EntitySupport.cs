/*
 * Declares the internal contracts for persistence. IChangeTrackable covers identity, new-object
 * state, building an EntityChange with a SurrogateIdentityManager, accepting changes and
 * validating before save. IEntity adds identity assignment, an EntityTracker accessor and a change
 * handler. IPropertyBinder binds ORM properties, and IListQuery fills a supplied list.
 */
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using IXLAVO.ORM;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Entity.Changes;

namespace App.Persistence
{
    internal interface IChangeTrackable
    {
        object GetIdentity();

        bool IsNew();

        EntityChange GetChange(SurrogateIdentityManager identityManager);

        void AcceptChanges();

        void ValidateBeforeSave();

        bool IsPropertyChangeTracked(PropertyInfo pi);
    }

    internal interface IEntity : IChangeTrackable
    {
        EntityTracker GetChanges2();

        void SetIdentity(object id);

        PropertyChangedEventHandler ChangedHandler { get; }
    }

    internal interface IPropertyBinder
    {
        void BindProperty(IEntity entity, ORMPropertyInfo propertyInfo);
    }

    internal interface IListQuery : IQuery
    {
        IList List(IList results);
    }
}
