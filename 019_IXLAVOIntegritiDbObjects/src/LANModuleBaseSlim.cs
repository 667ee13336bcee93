/*
 * A slim entity mapped to the LANModuleBase table that gets its module type from its ID, takes its
 * site from its controller, and holds its child Unibus modules.
 */
using IXLAVO.ORM.Mapping;
using PostSharp.Aspects;
using System.Collections.Generic;
namespace IXLAVO.Integriti.DbObjects
{
    [TypeId(EntityType.None)]
    [Table(Name="LANModuleBase")]
    public class LANModuleBaseSlim : EntitySlim, ILANModuleBaseCommon
    {


        public LANModuleBaseSlim() : base() { }

        public ModuleType ModuleType { get { return NaturalKey.GetModuleType(this.ID); } }

		protected override void Preconstructor()
		{
		      base.Preconstructor();
			// Starts the list empty so that UnibusModules is not null before any rows are
			// attached.
			UnibusModules = new List<UnibusModule>();
	}
			

        [OneToMany(ColumnName = "LANModule_ID", CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
        public List<UnibusModule> UnibusModules { get; set; }

        /// <summary>
        /// Gives the controller's site, or null when there is no controller; assigned values are
        /// ignored.
        /// </summary>
        public override SiteKeyword Site { 
            get {
                if(Controller != null)
                {
                    return Controller.Site;
                }else{
                    return null;
                }
                
            } 
            set {  } 
            }
		
    }
}
