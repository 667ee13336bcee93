/*
 * Keeps an in-memory map of which lift floors are allowed right now, rebuilt from permission
 * groups whose linked time period is active. A timer calls OnTimerTick, which at most once a
 * minute clears the map and runs RefreshFloorStates. That method opens a database session and
 * resolves the controller. It then walks each permission group, evaluates the group's time period
 * with IsElementActive, IsExcludedByHoliday and GetHolidayDates, and writes the result for every
 * floor in the group. Callers read the map through IsFloorEnabled and IsFloorAllowed, and floors
 * claimed by two groups are warned about and recorded through LogPermissionChange. StopTimer ends
 * ticking for good, while RestartTimer rebuilds the map at once and sets a one-second period.
 */
using System;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Linq;

using System.Collections.Generic;

using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.Util;

using IXLAVO.Logging;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.Scheduler;
using IXLAVO.Integriti.SharedTypes;
namespace Singletons
{
public class LiftAccessSynchroniser
    {
        readonly SchindlerLiftService liftService;
        readonly DatabaseManager databaseManager;
        IXLAVO.Util.NonReEntrantTimer timer;
public readonly IEntityFieldFormatter TargetSite;

        /// <summary>
        /// Maps each floor, matched by LiftFloorComparer, to whether its group's time period is
        /// active now; a floor missing from the map belongs to no group with a usable time period,
        /// or has been removed by ProbeFloor.
        /// </summary>
        readonly Dictionary<IXLAVO.Integriti.DbObjects.LiftFloor, bool> floorStates = new Dictionary<IXLAVO.Integriti.DbObjects.LiftFloor, bool>(new LiftFloorComparer());
        /// <summary>
        /// Starts at -1, which no minute value (0 to 59) equals, so the first tick inside a
        /// minute's opening seconds always runs.
        /// </summary>
        int lastMinute = -1;
        /// <summary>
        /// Never cleared, so each floor and group conflict is warned about and reviewed only once
        /// for the life of this object, not on every refresh.
        /// </summary>
        readonly HashSet<string> loggedConflicts = new HashSet<string>();

        public LiftAccessSynchroniser( SchindlerLiftService liftService, DatabaseManager databaseManager, IEntityFieldFormatter targetSite )
        {
            this.liftService = liftService;

            var manager = databaseManager;
            // Only the database manager is checked; the lift service is stored as given.
            if ( databaseManager == null )
                throw new ArgumentNullException( ResourceStrings.FromMilliseconds( 36122 ) );
            this.databaseManager = manager;
            timer = new IXLAVO.Util.NonReEntrantTimer( OnTimerTick, ResourceStrings.FromMilliseconds( 215963 ), null, -1 );
            TargetSite = targetSite;
        }

        /// <summary>
        /// True when any processed group covered the floor in the last refresh, whether or not its
        /// time period is active; IsFloorAllowed also needs the stored value to be true.
        /// </summary>
        public bool IsFloorEnabled( IXLAVO.Integriti.DbObjects.LiftFloor floor ) => floorStates.ContainsKey( floor );
        public bool IsFloorAllowed( IXLAVO.Integriti.DbObjects.LiftFloor floor ) => floorStates.TryGetValue( floor, out bool allowed ) && allowed;
        public void ClearFloorStates()
        => floorStates.Clear();
        /// <summary>
        /// Removing the floor makes both queries return false for it until the next refresh puts it
        /// back.
        /// </summary>
        public void ProbeFloor( IXLAVO.Integriti.DbObjects.LiftFloor floor )
        => floorStates.Remove( floor );
        public void StopTimer()
        {
            if ( timer != null )
            {
                // Ticking is halted before disposal, and the field is nulled so that a second
                // call, and any later RestartTimer, does nothing.
                timer.Change( -1, -1 );
                timer.Dispose();
                timer = null;
            }
        }
        public void RestartTimer()
        {
            if ( timer != null )
            {
                // Rebuilds on the caller's thread before ticking resumes, so queries are current
                // straight away; unlike OnTimerTick, an exception here is not caught.
                floorStates.Clear();
                RefreshFloorStates();
                timer.Change( 1000, 1000 );
            }
        }
        void OnTimerTick( object state )
        {
            var now = DateTime.Now;
            // The timer fires every second, so this makes each minute do work only once; the
            // minute is recorded only after the second check below passes.
            if ( now.Minute == lastMinute ) return;
            // Work starts only in the first seconds (0 to 5) of a minute, so each refresh follows
            // the minute's turn, where schedule elements start and end.
            if ( now.Second > 5 ) return;
            lastMinute = now.Minute;
            if ( now.Minute == 0 ) // Once an hour.
            {
                // A negative remaining time, once the certificate has expired, also passes the
                // 14-day test, so the warning repeats every hour.
                var remaining = SchindlerLiftApiClient.CertificateExpiry - now;
                if ( remaining.TotalDays < 14.0 )
                    Log.Write( LogLevel.WARNING, ResourceStrings.FromMilliseconds( 1571 ), string.Format( ResourceStrings.FromMilliseconds( 215193 ), SchindlerLiftApiClient.CertificateExpiry ) );
            }
            try
            {
                // Cleared before rebuilding so a floor whose group lost its time period drops out;
                // if the refresh throws partway, the map holds only the floors reached before the
                // failure until the next minute.
                floorStates.Clear();
                RefreshFloorStates();
            }
            catch ( Exception ex )
            {
                Log.Write( LogLevel.WARNING, ResourceStrings.FromMilliseconds( 1571 ), ex, ResourceStrings.FromMilliseconds( 215300 ) );
            }
        }
        void RefreshFloorStates()
        {
            var session = databaseManager.GetSession();
            try
            {
                var floorGroups = new Dictionary<long, long>();
                var serviceData = liftService._schindlerStatusData;
                int? controllerAddress = serviceData != null ? serviceData.SchindlerControllerId : null;
                // Yields the controller whose floors are read below; when the out flag is set and
                // a controller came back, its ID is written into the service's status data and
                // published.
                var controller = LiftFloorRepository.GetOrCreateController( session, MachineSettings.MachineId, controllerAddress.HasValue ? controllerAddress.Value : null, out bool isIntegritiSystem );
                if ( isIntegritiSystem && controller != null )
                {
                    liftService._schindlerStatusData.SchindlerControllerId = controller.ID;
                    liftService.PublishStatus();
                }

                foreach ( var group in LiftFloorRepository.GetPermissionGroups( session, TargetSite ) )
                {
                    // The custom field links a group to a time period by ID; groups without that
                    // value, or whose time period does not load, are skipped, so their floors stay
                    // out of the map.
                    var fieldId = CustomFieldSeeder.FieldIds[ ResourceStrings.FromMilliseconds( 123262 ) ];
                    var customField = group.CustomFieldValues?.OfType<IXLAVO.Integriti.DbObjects.EntityLinkCustomFieldValue>().FirstOrDefault( x => x.FieldDefinitionID == fieldId );
                    if ( customField != null )
                    {
                        var timePeriod = session.GetObject<IXLAVO.Integriti.DbObjects.TimePeriod>( customField.Value );
                        if ( timePeriod != null )
                        {
                            bool timePeriodValid;
                            // A time period with no elements is treated as never active, but its
                            // floors are still added with false.
                            if ( timePeriod.Periods == null || timePeriod.Periods.Count == 0 )
                                timePeriodValid = false;
                            else
                            {
                                var recentHolidays = GetHolidayDates( timePeriod, session );
                                // Elements are compared with UTC or local time as the time period
                                // says. Example: an element of 08:00 to 17:00, Monday to Friday,
                                // at local Tuesday 09:00 makes active true; if a holiday is in
                                // force and any element not flagged for holidays covers 09:00, the
                                // result becomes false.
                                var local = timePeriod.IsUTC ? DateTime.UtcNow : DateTime.Now;
                                var active = timePeriod.Periods.Any( element => IsElementActive( element, local ) );
                                timePeriodValid = !timePeriod.Periods.Any( element => IsExcludedByHoliday( element, local, recentHolidays ) ) && active;
                            }

                            foreach ( var floor in LiftFloorRepository.GetGroupFloors( group, session, controller ) )
                            {
                                if ( floor != null )
                                {
                                    // floorGroups keeps the first group seen for each floor ID in
                                    // this refresh; later groups are compared with that first one,
                                    // not with the last.
                                    if ( !floorGroups.TryGetValue( floor.ID, out long previousGroupId ) )
                                        floorGroups.Add( floor.ID, group.ID );
                                    else if ( previousGroupId != group.ID )
                                    {
                                        // The key combines the floor ID and the new group ID, so
                                        // the same floor moving to a third group logs again.
                                        var conflictKey = string.Format( ResourceStrings.FromMilliseconds( 215401 ), floor.ID, group.ID );
                                        if ( loggedConflicts.Add( conflictKey ) )
                                        {
                                            var doorName = floor?.ToString();
                                            var oldGroup = session.GetObject<IXLAVO.Integriti.DbObjects.PermissionGroup>( previousGroupId );
                                            var permissionGroupName = oldGroup?.Name ?? previousGroupId.ToString();

                                            Log.Write( LogLevel.WARNING, ResourceStrings.FromMilliseconds( 1571 ), string.Concat( ResourceStrings.FromMilliseconds( 215416 ), doorName, ResourceStrings.FromMilliseconds( 215537 ), permissionGroupName, ResourceStrings.FromMilliseconds( 215584 ), group.Name, ResourceStrings.FromMilliseconds( 215593 ) ) );
                                            LogPermissionChange( floor, oldGroup, group );
                                        }
                                    }
                                    floorStates[ floor ] = timePeriodValid; // When multiple PermissionGroups have the same floor, the last one processed wins.
                                    // SeenFloors is a shared static record; a floor already
                                    // present keeps its value.
                                    if ( !LiftFloorRepository.SeenFloors.ContainsKey( floor ) )
                                        LiftFloorRepository.SeenFloors[ floor ] = true;
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // The session is disposed even when a lookup throws.
                if ( session != null ) session.Dispose();
            }
        }

        public void LogPermissionChange( IXLAVO.Integriti.DbObjects.LiftFloor floor, IXLAVO.Integriti.DbObjects.PermissionGroup oldGroup, IXLAVO.Integriti.DbObjects.PermissionGroup newGroup )
        {
            try
            {
                var review = new ReviewBuilder();
                review.ThenApply( ApplyReviewDefaults );
                review.Entity_1_ID = floor.ID;
                review.Entity_2_ID = oldGroup.ID;
                review.Entity_3_ID = newGroup.ID;
                review.AppendDescription( string.Format( ResourceStrings.FromMilliseconds( 215598 ),
                    floor.Name, oldGroup.Name, newGroup.Name ) );
                databaseManager.CurrentProvider.TrackReview( review.WithTimeGenerated().Build() );
            }
            catch ( Exception ex )
            {
                // Errors, including one from a null oldGroup when the previous group does not
                // load, are logged rather than rethrown, so the refresh loop carries on.
                Log.Write( LogLevel.ERROR, ResourceStrings.FromMilliseconds( 1571 ), ex, ResourceStrings.FromMilliseconds( 215796 ) );
            }
        }

        public static bool IsElementActive( IXLAVO.Integriti.DbObjects.TimePeriodElement element, System.DateTime dateTime )
        {
            var time = dateTime.TimeOfDay;
            // Zero start and zero end mean the whole day, so only the weekday counts. Otherwise
            // the window is inclusive at both ends: with 08:00 to 17:00, 17:00:00 matches and
            // 17:00:01 does not, and a window whose start is later than its end never matches.
            if ( element.StartTime == TimeSpan.Zero )
            {
                if ( element.EndTime == TimeSpan.Zero )
                    return IsDayEnabled( element, dateTime.DayOfWeek );
            }
            if ( time < element.StartTime || time > element.EndTime )
                return false;

            return IsDayEnabled( element, dateTime.DayOfWeek );
        }

        static bool IsDayEnabled( IXLAVO.Integriti.DbObjects.TimePeriodElement element, System.DayOfWeek day )
        {
            // Each day returns true only when its own flag is set; an unset flag falls through to
            // the final false.
            if ( day == System.DayOfWeek.Sunday && element.Sunday )
                return true;
            if ( day == System.DayOfWeek.Monday && element.Monday )
                return true;
            if ( day == System.DayOfWeek.Tuesday && element.Tuesday )
                return true;
            if ( day == System.DayOfWeek.Wednesday && element.Wednesday )
                return true;
            if ( day == System.DayOfWeek.Thursday && element.Thursday )
                return true;
            if ( day == System.DayOfWeek.Friday && element.Friday )
                return true;
            if ( day == System.DayOfWeek.Saturday )
                return element.Saturday;
            return false;
        }

        public static bool IsExcludedByHoliday( IXLAVO.Integriti.DbObjects.TimePeriodElement element, System.DateTime dateTime, HashSet<string> holidays )
        {
            // When no holiday is in force, nothing is excluded.
            if ( holidays == null || holidays.Count == 0 ) return false;

            // Elements flagged for holidays keep running on them.
            if ( element.Holidays ) return false;

            var time = dateTime.TimeOfDay;

            // Any active holiday excludes an element during its inclusive window; there is no
            // whole-day case here, so an element with zero start and zero end only overlaps the
            // exact midnight instant.
            if ( time < element.StartTime || time > element.EndTime ) return false;

            return true;
        }

        public static HashSet<string> GetHolidayDates( IXLAVO.Integriti.DbObjects.TimePeriod timePeriod, IXLAVO.ORM.ISession session )
        {
            // Holds the names, compared ignoring case, of the referenced holidays in force today,
            // not their dates; an empty set means none.
            var set = new HashSet<string>( StringComparer.OrdinalIgnoreCase );
            if ( timePeriod?.Holidays == null || timePeriod.Holidays.Count == 0 ) return set;
            foreach ( var holidayRef in timePeriod.Holidays )
            {
                if ( holidayRef != null && !string.IsNullOrEmpty( holidayRef.Name ) )
                {
                    try
                    {
                        // Each reference is resolved again by name, taking the first holiday with
                        // that name.
                        var holiday = session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.Holiday>().FirstOrDefault( x => x.Name == holidayRef.Name );
                        if ( holiday == null ) continue;

                        // Today comes from local time even when the time period is UTC.
                        var today = DateTime.Now.Date;
                        var start = holiday.StartDateTime.Date;
                        var end = holiday.EndDateTime.Date;
                        if ( holiday.RepeatAnnually )
                        {
                            // Repeating holidays are moved into the current year. Example: 24 Dec
                            // to 2 Jan wraps, so 30 Dec (on or after the start) and 1 Jan (on or
                            // before the end) are both in range. A 29 Feb date in a non-leap year
                            // makes the constructor throw, and the catch logs and skips that
                            // holiday.
                            var thisYearStart = new DateTime( today.Year, start.Month, start.Day );
                            var thisYearEnd = new DateTime( today.Year, end.Month, end.Day );

                            var wrapsYear = thisYearEnd < thisYearStart;
                            var isInRange = wrapsYear
                                ? today >= thisYearStart || today <= thisYearEnd
                                : thisYearStart <= today && today <= thisYearEnd;
                            if ( isInRange )
                                set.Add( holiday.Name );
                        }
                        else if ( start <= today && today <= end )
                            set.Add( holiday.Name );
                    }
                    catch ( Exception ex )
                    {
                        // A failing holiday is logged and skipped, and the remaining references
                        // are still checked.
                        Log.Write( LogLevel.ERROR, ResourceStrings.FromMilliseconds( 1571 ), ex, ResourceStrings.FromMilliseconds( 215896 ) );
                    }
                }
            }
            return set;
        }
        void ApplyReviewDefaults( ReviewBuilder review )
        {
            review.ServerName = databaseManager.ServerInstance.Name;
            review.Level = IXLAVO.Integriti.DbObjects.ReviewBase.Levels.Warning;
            // Transition is a flag combination of Update and Delete.
            review.Transition = IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.Update | IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.Delete;
            review.TimeGenerated = new DateTimeOffset( DateTime.Now.ToUniversalTime() );
        }
    }
}
