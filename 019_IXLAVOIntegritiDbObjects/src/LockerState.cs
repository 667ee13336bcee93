/*
 * Stores a locker's licence, allocation, allocation mode and assigned user as a mapped history
 * state, and turns them into a colour hint and a status text. The hint checks licence before
 * allocation, so an unlicensed locker shows red even when allocated; otherwise the base class
 * decides.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Represents a State in the History.
    /// </summary>
    [Union]
    [TypeId(EntityStateType.Locker)]
    public partial class LockerState : EntityState
    {
        [Column, IRDisplayName("Licensed")] 
        public Boolean Licensed { get; set; }

        [Column, IRDisplayName("Allocated")] 
        public Boolean Allocated { get; set; }

        [Column, IRDisplayName("Locker Allocation Mode")]
        public LockerBank.LockerAllocationModes LockerMode { get; set; }

        [ManyToOne(ColumnName = "TUser_ID", NotEnforced = true), IRDisplayName("User")]
        public User User { get; set; }

        public LockerState(long id) : base(id) 
        {
        }

        public LockerState()   
        {
        }

        /// <summary>
        /// Returns the same Locker type given in the TypeId attribute above.
        /// </summary>
        protected override EntityStateType StateType { get { return EntityStateType.Locker; } }


        public override StatusDisplayHint SummaryDisplayHint(Entity obj)
        {
            if (!Licensed)
            {
                return new StatusDisplayHint() { Intensity = StatusIntensity.Red };
            }
            if (Allocated)
            {
                return new StatusDisplayHint() { Intensity = StatusIntensity.Blue };
            }
            return base.SummaryDisplayHint(obj);
        }

        protected override string FormatStatus()
        {
            // The prefix is empty when licensed, so unlicensed and available gives "Unlicensed!
            // Available" before translation.
            string msg = Licensed ? "" : IXLAVO.Util.TS.Translate("Unlicensed! ");

            // Static mode ignores Allocated and User, so a licensed, allocated static locker reads
            // only "Permission Based Access".
            if (LockerMode == LockerBank.LockerAllocationModes.Static)
                msg += IXLAVO.Util.TS.Translate("Permission Based Access");
            else if (Allocated)
                msg += (User != null ? User.Name : IXLAVO.Util.TS.Translate("Unavailable"));
            else
                msg += IXLAVO.Util.TS.Translate("Available");

            // An allocated locker with no User loaded reports "Unavailable".
            return msg;
        }
    }
}
