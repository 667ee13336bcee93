using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using static IXLAVO.Util.Extensions;
using IXLAVO.Util.Serialization;
using IXLAVO.Util.Translation;
using Extensions = IXLAVO.Util.Extensions;
using System.Xml.Serialization;
using IXLAVO.Integriti.Common;


namespace IXLAVO.Integriti.DbObjects
{
    [Table, Audit(Enabled = true)]
	[EntityDisplayName("Navigation Group", "Navigation Groups")]
#pragma warning disable 1591
	public abstract class NavigationGroup : DBObject, INonPermissionableEditableObject
	{
        public const int ROOT_SITE_ID = 1;

		[ReadOnly(true), PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
		[IRDescription("The ID of this object in the database.")]
        [IRDisplayName("Database ID"), Visibility(VisLevel.InPropertyGrid_Hidden)]
		public int ID { get; set; }

        [IRDisplayName("Name"), ORM.Mapping.Column]
		public string Name { get; set; }

        public enum Types { Site, Label, Partition, Document, Patrol, SiteKeyword, Keyword = SiteKeyword, System = Site, Folder = Label,
            // The navigation tree's residence groups and its navigation-trees root (no group here is either).
            Residence = SiteKeyword + 1, NavigationTrees = SiteKeyword + 2 }

        /// <summary>
        /// The tree key of the residence root. No navigation group of this system is a residence,
        /// so its ID (-2, below the -1 of "no parent") matches no group's key.
        /// </summary>
        public static readonly (Types Type, long ID) NavigationGroupResidenceKey = (Types.Residence, -2);
        public abstract NavigationGroup.Types NavigationGroupType { get; }

        [DelayLoad(false), ManyToOne(ColumnName = "Parent_ID")]
        public NavigationGroup Parent { get; set; }

        public int ParentId
        {
            get
            {
                // -1 stands for "no parent", so callers can compare IDs without a null check.
                if (Parent == null) return -1;
                return Parent.ID;
            }
        }
        /// <summary>
        /// A list of all sites directly assocaite with this site.
        /// </summary>
        [OneToMany(ColumnName = "Parent_ID"), XmlIgnore]
        public List<NavigationGroup> Children { get; set; }

        /// <summary>
        /// Traverse this site and all children.
        /// </summary>
        public IEnumerable<NavigationGroup> TraverseAllChildren()
        {
            return TraverseAllChildren(this);
        }

        /// <summary>
        /// Recursion depth equals tree depth, and a cycle in Parent_ID links would never end.
        /// </summary>
        private static IEnumerable<NavigationGroup> TraverseAllChildren(NavigationGroup site)
        {
            // Throws if any reached group has a null Children list; Preconstructor sets an empty
            // list for groups it builds.
            foreach (var directSite in site.Children)
            {
                // Post-order: each child's whole subtree is yielded before the child itself, so
                // descendants come out deepest first and the starting group is never yielded.
                foreach (var childSite in TraverseAllChildren(directSite))
                    yield return childSite;
                yield return directSite;
            }
        }

        protected override void Preconstructor()
        {
            base.Preconstructor();
            // Every group starts with an empty, non-null Children list, which traversal depends
            // on.
            Children = new List<NavigationGroup>();
        }

        public override string ToString()
        {
            // Returns null when Name is unset.
            return Name;
        }

        /// <summary>
        /// Dummy keyword object for use with serialisation (working around not being able to serialise abstract members)
        /// </summary>
        public static T DummySite<T>(int id) where T : NavigationGroup, new()
        {
            T site = new T();
            site.ID = id;
            // AcceptChanges marks the stub unmodified, so only the ID is carried and the
            // placeholder is not treated as a pending edit.
            site.AcceptChanges();
            return site;
        }
	}

    [TypeId(NavigationGroup.Types.Site), EntityDisplayName("Site", "Sites"), XmlInclude(typeof(Partition))]
    [Table]
	public class SiteKeyword : NavigationGroup
	{
        public static readonly TypedIdentifier Default = new TypedIdentifier(typeof(SiteKeyword), 1);

        /// <summary>
        /// Dummy keyword object for use with serialisation (working around not being able to serialise abstract members)
        /// </summary>
        public static T DummySite<T>(int id, int partitionID) where T : SiteKeyword, new()
        {
            T site = new T();
            site.ID = id;
            // The partition is set before AcceptChanges so it counts as part of the unmodified
            // stub state.
            site.PartitionID = partitionID;
            site.AcceptChanges();
            return site;
        }

		public override NavigationGroup.Types NavigationGroupType
		{
			get
			{
				return NavigationGroup.Types.Site;
			}
		}

        [Column, IRDisplayName("Partition ID"), ORM.Mapping.LoadWithStub]
        public int PartitionID { get; set; }

        /// <summary>A new site ACL of the operator's type for this site.</summary>
        public Permissions.ACLSite GetSiteACL(Operator op) => new Permissions.ACLSite(op.OperatorType, this);
	}

    [Table, TypeId(NavigationGroup.Types.Label)]
	[EntityDisplayName("Keyword", "Keywords")]
	public class LabelKeyword : NavigationGroup
	{
		public override NavigationGroup.Types NavigationGroupType
		{
			get
			{
				return NavigationGroup.Types.Label;
			}
		}
	}
#pragma warning restore 1591
	
}
