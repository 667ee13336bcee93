/*
 * Defines a mapped CCTV layout record holding a list of device links and the ID of a grid layout
 * configuration. The constructor gives each instance a new random key, and Preconstructor starts
 * the device list empty.
 */
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Entity.Changes;
using System.ComponentModel;
using IXLAVO.Util.Translation;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects.Integrations
{
    [Table]
    [EntityDisplayName("CCTV Layout", "CCTV Layouts")]
    public class CCTVLayout : IntegritiObject
    {
        public CCTVLayout()
        {
            // A fresh Guid is assigned per instance, so every newly created layout has a distinct
            // primary key.
            this.ID = Guid.NewGuid();
        }

        protected override void Preconstructor()
        {
            this.Devices = new List<RefIntegratedDeviceCCTVLayout>();
        }


        [ReadOnly(true)]
        [PrimaryKey]
        [IRDisplayName("Database ID")]
        [IRDescription("The ID of this object in the database.")]
        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        public Guid ID { get; set; }
        
        [OneToMany]
        [Composition]
        public List<RefIntegratedDeviceCCTVLayout> Devices { get; set; }

        /// <summary>
        /// Only the configuration's Guid is stored, not the configuration object itself.
        /// </summary>
        [Column]
        public Guid GridLayouConfigurationId { get; set; }
    }
}
