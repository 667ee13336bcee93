/*
 * Defines the Interlock entity, which belongs to a controller and is identified by a controller
 * and a number. It holds an ordered list of qualifier pairs owned by the interlock, plus a stored
 * automation flag. The Preconstructor override gives each instance an empty pair list whenever the
 * base class runs it.
 */
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using PostSharp.Patterns.Model;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [ORM.Mapping.Table]
    [TypeId(EntityType.Interlock)]
    [EntityDisplayName("Interlock", "Interlocks")]
    public partial class Interlock : ControllerEntity
    {
        /// <summary>
        /// Returns the same value as the TypeId attribute on the class, so the two should be kept
        /// in step.
        /// </summary>
        protected override EntityType EntityType
        {
            get { return EntityType.Interlock; }
        }

        public Interlock()
            : base()
        {

        }

        public Interlock(Controller controller, int number)
            : base(controller, number)
        {

        }

        protected override void Preconstructor()
        {
            base.Preconstructor();
            // The base setup runs first, and then QPairs gets an empty list, so a new Interlock
            // starts with zero pairs rather than null.
            QPairs = new List<InterlockQpairs>();
        }

        /// <summary>
        /// 65535 is the largest unsigned 16-bit value.
        /// </summary>
        public override int MaxAddressSize { get { return 65535; } }


        /// <summary>
        /// Composition with OneToMany ties the pairs' lifetime to this interlock, and PreserveOrder
        /// keeps their list order when stored. The setter stores whatever list it is given, null
        /// included, without copying it.
        /// </summary>
        [IRDisplayName("Interlocked Entities"), IRDescription("Program or Edit the “Interlocked Entities” for this Interlock Group.")]
        [ORM.Entity.Changes.Composition]
        [OneToMany(PreserveOrder = true)]
        public List<InterlockQpairs> QPairs
        {
            get { return q_pairs; }
            set 
            { 
                q_pairs = value;
            }
        }
        private List<InterlockQpairs> q_pairs;

        /// <summary>
        /// When this is set, software and automation door actions are subject to the interlock
        /// group.
        /// </summary>
        [Column]
        [IRDisplayName("Include Automation")]
        [IRDescription("When enabled, Most door actions initiated by the software and automation will be blocked by this interlock group.\nNote: 'Control Door' actions with 'Ignore Interlocks' will still violate interlock rules.")]
        public bool IncludeAutomation
        {
            get 
            { 
                return includeAutomation; 
            }
            set 
            { 
                includeAutomation = value;
            }
        }
        private bool includeAutomation;
    }
}
