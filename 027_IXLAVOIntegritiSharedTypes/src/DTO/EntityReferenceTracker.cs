/*
 * Records how entities are referenced, as trackers that each hold a typed identifier, a name,
 * optional info and a How list of the trackers through which the entity is used.
 * EntityReferenceObject pairs a source tracker with a result tracker and exposes the result's path
 * text and associated entity. Path joins the names in a tracker's How list, adds an arrow to each
 * associated entity, and passes the text through translation. The nested Comparer orders and
 * matches trackers by entity type name and identifier.
 */
using IXLAVO.ORM;
using System;
using System.Collections.Generic;
using System.Text;

namespace IXLAVO.Integriti.SharedTypes.DTO
{
    /// <summary>
    /// Both trackers are settable and unchecked; Path and Qualifier read through Results on each
    /// access.
    /// </summary>
    public class EntityReferenceObject
    {
        public EntityReferenceObject(EntityReferenceTracker so, EntityReferenceTracker de) {
            SrcObject = so;
            Results = de;
        }
        public EntityReferenceTracker SrcObject { get; set; }
        public EntityReferenceTracker Results { get; set; }

        public String Path {
            get
            {
                return Results.Path;
            }
        }
        public EntityReferenceTracker Qualifier {
            get
            {
                return this.Results.AssociatedEntity;
            }
        }
    }

    public class EntityReferenceTracker
    {
        EntityReferenceTracker _AssociatedEntity = null;
        TypedIdentifier _EntityID;
        List<EntityReferenceTracker> _How;
        string _EntityInfo;
        string _Name;

        /// <summary>
        /// Sorts by type name first, then by identifier, but compares hash codes in both steps, so
        /// equal keys group together while the order is by hash value rather than alphabetical or
        /// numeric.
        /// </summary>
        public class Comparer : IComparer<EntityReferenceTracker>, IEqualityComparer<EntityReferenceTracker>
        {
            public int Compare(EntityReferenceTracker x, EntityReferenceTracker y)
            {
                if(x.EntityID.Type.Name.Equals(y.EntityID.Type.Name))
                    return x.EntityID.ID.GetHashCode().CompareTo(y.EntityID.ID.GetHashCode());
                else
                    return x.EntityID.Type.Name.GetHashCode().CompareTo(y.EntityID.Type.Name.GetHashCode());
            }

            /// <summary>
            /// Two trackers are equal when type names match and identifiers match through
            /// NullSafeEquals; GetHashCode XORs the same two parts, so equal trackers hash alike.
            /// </summary>
            public bool Equals(EntityReferenceTracker x, EntityReferenceTracker y)
            {
                return (x.EntityID.Type.Name.Equals(y.EntityID.Type.Name) && IXLAVO.Util.Misc.NullSafeEquals(x.EntityID.ID, y.EntityID.ID));
            }

            public int GetHashCode(EntityReferenceTracker obj)
            {
                return obj.EntityID.Type.Name.GetHashCode() ^ obj.EntityID.ID.GetHashCode();
            }
        }

        /// <summary>
        /// Name and info default to null, and How starts empty so Path works at once.
        /// </summary>
        public EntityReferenceTracker(TypedIdentifier id, string sName = null, string sInfo = null)
        {
            this.EntityID = id;
            this.How = new List<EntityReferenceTracker>();
            this.Name = sName;
            this.EntityInfo = sInfo;
        }

        /// <summary>
        /// In relation to the like EntityReferenceTracker type, where we hold the EntityReferenceTracker how it is used.
        /// </summary>
        public EntityReferenceTracker AssociatedEntity {
            get => _AssociatedEntity;
            set => _AssociatedEntity = value;
        }

        public TypedIdentifier EntityID {
            get => _EntityID;
            set => _EntityID = value;
        }

        public List<EntityReferenceTracker> How {
            get => _How;
            set => _How = value;
        }

        public string EntityInfo {
            get => _EntityInfo;
            set => _EntityInfo = value;
        }

        public string Name {
            get => _Name;
            set => _Name = value;
        }

        /// <summary>
        /// String representation of the path to the readable information.
        /// </summary>
        public String Path {
            get
            {
                StringBuilder sb = new StringBuilder();

                // Entries are written in list order. An entry named Door whose associated entity
                // is named Area gives [Door->Area]; without an associated entity it gives [Door].
                // An empty How list yields an empty string before translation.
                this.How.ForEach(e =>
                {
                    if (e.AssociatedEntity == null)
                    {
                        sb.AppendFormat("[{0}]", e.Name);
                    }
                    else
                    {
                        sb.AppendFormat("[{0}->{1}]", e.Name, e.AssociatedEntity.Name);
                    }
                });
                return IXLAVO.Util.TS.Translate(sb.ToString());
            }
        }
    }
}
