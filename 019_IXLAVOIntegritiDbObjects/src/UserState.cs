/*
 * Tracks where a user is, keeping one combined AreaOrLocation alongside separate
 * controller-reported and RTLS-reported locations, each with its own timestamp. Both update
 * methods overwrite AreaOrLocation, so whichever source reported last sets the combined value, and
 * they may copy X/Y/Z position from the reported entity's State. FormatStatus turns these fields
 * into a display string, giving a controller mismatch precedence over an RTLS mismatch.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    [Union]
    [TypeId(EntityStateType.User)]
    public class UserState : EntityState
    {
        public UserState(long id) : base(id) { }
        // For the ORM mapping.
        public UserState() { }
        protected override EntityStateType StateType => EntityStateType.User;

        [ManyToOne(ColumnName = "AreaOrLocation_ID", NotEnforced = true)]
        [ReadOnly(true)]
        [IRDisplayName("Current Area/Location")]
        public Entity AreaOrLocation { get; set; }

        // Skycommand account ID, if registered
        [Column]
        [Browsable(false)]
        public Guid SkycommandUserId { get; set; }

        // Set when registering the Skycommand account failed
        [Column]
        [Browsable(false)]
        public bool FailedSkycommandRegistration { get; set; }

        [ManyToOne(ColumnName = "ControllerAreaOrLocation_ID", NotEnforced = true)]
        [ReadOnly(true)]
        [IRDisplayName("Last Accessed Area/Location")]
        public Entity ControllerAreaOrLocation { get; set; }

        [IRDisplayName("Last Accessed Area/Location Update")]
        [ReadOnly(true)]
        [Column]
        public DateTimeOffset LastControllerAreaLocationUpdate { get; set; }

        /// <summary>
        /// Passing null clears both location fields but still stamps the update time; position is
        /// copied only when the entity has a State.
        /// </summary>
        public void UpdateControllerAreaOrLocation(Entity cont)
        {
            ControllerAreaOrLocation = cont;
            AreaOrLocation = cont;
            if (cont?.State != null)
            {
                XPosition = cont.State.XPosition;
                YPosition = cont.State.YPosition;
                ZPosition = cont.State.ZPosition;
            }
            LastControllerAreaLocationUpdate = DateTimeOffset.Now;
        }

        [ManyToOne(ColumnName = "RTLSAreaOrLocation_ID", NotEnforced = true)]
        [IRDisplayName("RTLS Area/Location")]
        [ReadOnly(true)]
        public Entity RTLSAreaOrLocation { get; set; }

        [Column]
        [IRDisplayName("Last RTLS Area/Location Update")]
        [ReadOnly(true)]
        public DateTimeOffset LastRTLSAreaLocationUpdate { get; set; }

        /// <summary>
        /// Unlike the controller update, copying position is optional here; the timestamp is
        /// stamped even when rtls is null.
        /// </summary>
        public void UpdateRTLSAreaOrLocation(Entity rtls, bool updatePosition)
        {
            RTLSAreaOrLocation = rtls;
            AreaOrLocation = rtls;
            if (updatePosition)
            {
                if (rtls?.State != null)
                {
                    XPosition = rtls.State.XPosition;
                    YPosition = rtls.State.YPosition;
                    ZPosition = rtls.State.ZPosition;
                }
            }
            LastRTLSAreaLocationUpdate = DateTimeOffset.Now;
        }

        public bool ShouldUpdateRTLSAreaOrLocation(Entity newAreaOrLocation)
        {
            // Returns true if the new ID differs from either the RTLS location or the combined
            // location. For example, with RTLS location 5, combined location 7 after a controller
            // update, and new location 5, the result is true. Two null IDs compare equal, so a
            // null argument with both locations null gives false.
            return (newAreaOrLocation?.ID != RTLSAreaOrLocation?.ID || newAreaOrLocation?.ID != AreaOrLocation?.ID);
        }

        [Column]
        [IRDisplayName("User Last Accessed")]
        [ReadOnly(true)]
        public DateTimeOffset UserLastAccessed { get; set; }

        protected override string FormatStatus()
        {
            // With no location known from any source, the status is empty.
            if (AreaOrLocation == null && ControllerAreaOrLocation == null && RTLSAreaOrLocation == null)
                return "";

            if(ControllerAreaOrLocation != null)
            {
                // A controller mismatch is checked first, and a null combined location is shown as
                // "[Off Site]".
                if (ControllerAreaOrLocation.ID != AreaOrLocation?.ID)
                    return TS.TranslateFS("{0} (Last Accessed: {1})", AreaOrLocation?.Name ?? TS.Translate("[Off Site]"), ControllerAreaOrLocation.Name);
            }

            if (RTLSAreaOrLocation != null)
            {
                // An RTLS mismatch is shown only within one day of its last update; older readings
                // fall through to the plain combined name.
                if (RTLSAreaOrLocation.ID != AreaOrLocation?.ID && LastRTLSAreaLocationUpdate.AddDays(1) > DateTimeOffset.Now)
                    return TS.TranslateFS("{0} (Last RTLS: {1})", AreaOrLocation?.Name ?? TS.Translate("[Off Site]"), RTLSAreaOrLocation.Name);
            }

            return AreaOrLocation?.Name ?? "";
        }
    }
}
