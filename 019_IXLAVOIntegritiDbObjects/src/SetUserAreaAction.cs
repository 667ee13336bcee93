/*
 * Defines a stored action that assigns a User to an Area or Location. It holds the user, the
 * target entity, and two column flags whose descriptions say they suppress user-count updates and
 * peer propagation. SetAffectedObject routes one object into the matching property by its runtime
 * type: a User fills User, an Area or Location fills AreaOrLocation, and anything else is rejected
 * with false, leaving both properties unchanged.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    //-------------------------------------------------
    [Serializable]
    [TypeId(ActionType.SetUserArea)]
    [Union]
    //-------------------------------------------------
    [EntityDisplayName("User Location Assignment", "User Location Assignments")]
    //-------------------------------------------------
    public partial class SetUserAreaAction : Action
    {
        //-------------------------------------------------
        public override ActionType ActionType => ActionType.SetUserArea;

        //-------------------------------------------------
        [IRCategory("Configuration")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [ManyToOne(ColumnName = "User_ID")]
        [IRDescription("Select the User to whom the nominated Area will be assigned.")]
        [IRDisplayName("User")]
        //-------------------------------------------------
        public User User { get; set; }

        //-------------------------------------------------
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDisplayName("Area")]
        [IRDescription("Select the Area to be assigned to the User by this Action.")]
        [ManyToOne(ColumnName = "Area_ID")]
        [IRCategory("Configuration")]
        [TypeFilter(typeof(Area), typeof(Location))]
        //-------------------------------------------------
        public Entity AreaOrLocation { get; set; }

        //------------------------------------------------
        [IRCategory("Configuration")]
        [IRDescription("Enable this option if you do not want the Area User Count to be incremented/decremented when the User location is altered.")]
        [IRDisplayName("Don't update area user counts")]
        [Column]
        //------------------------------------------------
        public bool NoCountUpdate { get; set; }


        //------------------------------------------------
        [IRCategory("Configuration")]
        [IRDescription("Enable this option if you do not want to propagate/broadcast this location update to other peer controllers.")]
        [Column]
        [IRDisplayName("Don't propagate")]
        //------------------------------------------------
        public bool NoPeerPropagate { get; set; }

        //-------------------------------------------------
        public override bool SetAffectedObject(object ob)
        {
            // The User test runs first, so a User instance always lands in User. A null argument
            // fails every is test and falls through to return false.
            if (ob is User)
            {
                // The as cast cannot yield null because the is test just passed. AreaOrLocation
                // keeps its current value, so filling both properties takes two calls.
                User = ob as User;
                return true;
            }

            // This check accepts the same two types named in the TypeFilter on AreaOrLocation, so
            // this path matches what that property declares.
            if (ob is Area || ob is Location)
            {
                AreaOrLocation = ob as Entity;
                return true;
            }

            // False means the object's type is not one this action can hold; neither property has
            // been modified.
            return false;
        }
    }
}
