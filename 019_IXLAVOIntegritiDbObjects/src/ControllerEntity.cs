/*
 * Abstract base for persisted objects identified by a controller plus a number within that
 * controller. Number is stored in the inherited Subkey and the controller's ID in Partition, so
 * setting Controller and Number together forms the identity. Site is read from the controller, and
 * ValidateBeforeSave rejects incomplete or out-of-range identities before saving.
 */
using System;
using System.ComponentModel;
using System.Linq;
using IXLAVO.ORM.Mapping;
using Integriti.Aspects;


namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Object that contains reference to a controller. Primary keys on the UID is (Controller,Number).
    /// </summary>
    /// <remarks>
    /// This class is a base class for additional "special" objects.
    /// </remarks>
    [Serializable]
    [InterceptCriteria(typeof(SiteCriteriaRewriter), ApplyToSubclasses = true)]
    [IXLAVO.Util.Translation.EntityDisplayName("Controller Entity", "Controller Entities")]
    [IXLAVO.ORM.Mapping.UnionAttribute]
    public abstract class ControllerEntity : Entity, IControllerEntity
    {
        private ControllerBase m_controller;

        public ControllerEntity() : base() { }
        public ControllerEntity(ControllerBase controller, int number)
        {
            Controller = controller;
            Number = number;
        }

        public int Number
        {
            get
            {
                return Subkey;
            }

            set
            {
                Subkey = value;
            }
        }

        public virtual int MaxAddressSize
        {
            get
            {
                // A missing controller or an Integriti-type controller caps Number at 255; any
                // other controller type allows up to 65535. For example, Number 300 passes
                // validation only under a non-Integriti controller.
                if (m_controller == null || m_controller.ControllerType == ControllerType.IntegritiController)
                    return 0xFF;
                else
                    return 0xFFFF;
            }
        }

        


        [DelayLoad(false)]
        [ManyToOne(ColumnName="Controller_ID", CascadeUpdate=CascadeType.Cascade, CascadeDelete=CascadeType.Cascade)]
        [IXLAVO.Util.Translation.IRDisplayNameAttribute("Controller")]
        public ControllerBase Controller
        {
            get { return m_controller; }
            set 
            {
                // A null assignment clears the reference but leaves the previous Partition value
                // in place.
                if(value != null)
                    Partition = value.ID;
                m_controller = value;
                // Runs after the field is assigned, so subclass overrides see the new controller.
                OnControllerChanged();
            }
        }

        protected virtual void OnControllerChanged() { }      

        [ReadOnly(true)]
        public override SiteKeyword Site
        {
            get
            {
                return Controller?.Site;
            }
            // Assignments are ignored; the site is always taken from the current controller.
            set
            {

            }
        }

        /// <summary>
        /// Derived from the ID through NaturalKey rather than from the loaded controller reference.
        /// </summary>
        public int ControllerID => NaturalKey.GetPartitionOrControllerID(this.ID);

        protected override void ValidateBeforeSave()
        {
            base.ValidateBeforeSave();

            if (Number == 0)
                throw new InvalidIdentityException(string.Format("Property 'Number' of Type '{0}' Cannot be Zero", GetType().Name));

            // The zero check runs first, then this range check. With a null controller, Number is
            // tested against 255 before the null controller itself is reported.
            if (Number > MaxAddressSize)
                throw new InvalidIdentityException(string.Format("Property 'Number' of Type '{0}' Cannot be greater than {1}", GetType().Name, MaxAddressSize));

            if (Controller == null)
                throw new InvalidIdentityException(string.Format("Property 'Controller' of Type '{0}' Cannot be null", GetType().Name));
        }
    }
}
