namespace Singletons
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Criteria;
    using IXLAVO.ORM.Entity.Changes;
    using IXLAVO.Integriti.DbObjects;

    public partial class DbObjectGetter
    {
        /// <summary>
        /// The entities of the given types that this operator may see, limited to one partition
        /// (0: all partitions), as the list editors offer them.
        /// </summary>
        public IList GetListOfEntities(List<Type> types, int partitionID)
        {
            List<Entity> list = new List<Entity>();
            foreach (Type type in types)
            {
                IQuery query = this.CreateQuery(type);
                if (partitionID != 0)
                {
                    query = query.Where(FilterExpression.Equal("Partition", partitionID));
                }
                list.AddRange(query.List().Cast<Entity>());
            }
            return list;
        }

        /// <summary>
        /// Saves the changes of all the entities in one call (one transaction on the server),
        /// gives new entities their identities and, when acceptChanges is set, marks them unchanged.
        /// </summary>
        public void CommitEntitys(IEnumerable<object> entities, bool acceptChanges)
        {
            List<Tuple<object, ChangeToken, ISurrogateIdentityManager>> changed = new List<Tuple<object, ChangeToken, ISurrogateIdentityManager>>();
            foreach (object entity in entities)
            {
                ISurrogateIdentityManager manager;
                ChangeToken token = IXLAVO.ORM.ORMUtilities.GetEntityChanges(entity, out manager);
                if (token.HasChanges)
                {
                    changed.Add(Tuple.Create(entity, token, manager));
                }
            }
            if (changed.Count == 0)
            {
                return;
            }
            List<SurrogateIdentityPair> identities = this.DataServices.Save(changed.Select(c => c.Item2));
            foreach (Tuple<object, ChangeToken, ISurrogateIdentityManager> item in changed)
            {
                EntityChangeBase entityChange = item.Item2 as EntityChangeBase;
                SurrogateIdentityPair pair = entityChange == null ? null : identities.FirstOrDefault(p => Equals(p.ParentIdentity, entityChange.Identity));
                if (pair != null && item.Item3 != null)
                {
                    item.Item3.FixupSurrogateIdentities(pair.Surrogates);
                }
                if (acceptChanges)
                {
                    IXLAVO.ORM.ORMUtilities.AcceptEntityChanges(item.Item1);
                }
            }
        }

        public void Update(IEnumerable<DBObject> entities, bool acceptChanges)
        {
            this.CommitEntitys(entities, acceptChanges);
        }

        /// <summary>List, add and remove the stored objects of one type (the firmware file store).</summary>
        public TypedObjectServices<T> ObjectServices<T>() where T : DBObject
        {
            return new TypedObjectServices<T>(this);
        }

        public class TypedObjectServices<T> where T : DBObject
        {
            private readonly DbObjectGetter getter;

            internal TypedObjectServices(DbObjectGetter getter)
            {
                this.getter = getter;
            }

            public List<T> List()
            {
                return this.getter.ListAll<T>();
            }

            public void AddObject(DBObject obj)
            {
                this.getter.SaveEntity(obj);
            }

            public void RemoveObject(T obj)
            {
                this.getter.DeleteObject(obj);
            }
        }
    }
}
