/*
 * Defines an audited, table-mapped operator type record keyed by a Guid that is created when the
 * object is constructed. It holds entity and site access lists, a feature permission set, editor
 * and layout references, a security policy, an Active Directory group name and a default theme
 * name. The preconstructor hook starts the two lists and the feature permission set as empty
 * objects.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.DbObjects.Permissions
{

    [EntityDisplayName("Operator Type", "Operator Types")]
    [Audit(Enabled = true)]
    [Table]
    public class OperatorType : IntegritiObject
    {
        public OperatorType()
        {
            // Every new instance gets a fresh random Guid; the public setter lets an existing key
            // replace it.
            ID = Guid.NewGuid();
        }

        [PrimaryKey]
        public Guid ID { get; set; }

        protected override void Preconstructor()
        {
            // The base hook runs first, then the composed members get empty defaults, so a fresh
            // object never has them null.
            base.Preconstructor();
            EntityACL = new List<ACLEntity>();
            SiteACL = new List<ACLSite>();
            this.FeaturePermissions = new FeaturePermissions();
        }

        [OneToMany]
        [DelayLoad(true)]
        [Composition()]
        public List<ACLEntity> EntityACL { get; set; }

        [OneToMany]
        [DelayLoad(true)]
        [Composition()]
        public List<ACLSite> SiteACL { get; set; }

        [ManyToOne(ColumnName = "FeaturePermissions_ID")]
        [Composition()]
        public FeaturePermissions FeaturePermissions { get; set; }

        [ManyToOne(ColumnName = "EditorLayoutSet_ID")]
        [DelayLoad(true)]
        public EditorLayoutSet EditorSet { get; set; }

        [ManyToOne(ColumnName = "GateKeeperLayout_ID")]
        [DelayLoad(true)]
        public SystemLayout PreferredLayoutGateKeeper { get; set; }

        [ManyToOne(ColumnName = "SystemDesignerLayout_ID")]
        [DelayLoad(true)]
        public SystemLayout PreferredLayoutSystemDesigner { get; set; }

        [Column]
        [IRDisplayName("Active Directory Group")]
        public string ADGroup { get; set; }


        [IRDescription("Sets a Security Policy to be applied to all Operators with this Operator Type.")]
        [IRDisplayName("Security Policy")]
        [IRCategory("Security Policy")]
        [ManyToOne(ColumnName = "SecurityPolicy_ID")]
        public SecurityPolicy SecurityPolicy { get; set; }

        [Column]
        [IRCategory("Skins")]
        [IRDisplayName("Default Theme")]
        public string DefaultThemeName { get; set; }



        public override string ToString()
        {
            // Falls back to an empty string when Name is null, so callers always receive a string.
            return this.Name ?? "";
        }
    }
}
