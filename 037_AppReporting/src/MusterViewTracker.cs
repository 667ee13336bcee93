using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using MusterState = IXLAVO.Integriti.SharedTypes.RPCInterfaces.MusterUserStateUpdate.MusterState;

namespace App.Reporting
{
    /// <summary>
    /// The state query of one muster view (MusterViewService.CreateMusterViewQuery): follows the users' current
    /// area or location and tells the client each user's muster state against the view's areas and locations.
    /// Built like LiftViewStateQuery: changed users are queued and handed out by GetStateChanges.
    /// </summary>
    internal sealed class MusterViewTracker : IMusterViewStateQuery
    {
        /// <summary>The most users one GetStateChanges hands out (the interface asks for 1000 entry segments).</summary>
        private const int MaxChangesPerCall = 1000;

        private readonly AclFilterBuilder permissions = OperatorContext2.OperatorContext?.Permissions;
        private readonly TimeSpan musterWindow;
        private readonly List<Entity> viewPoints;
        private readonly List<Entity> musterPoints;
        private readonly HashSet<long> pendingUsers = new HashSet<long>();
        private readonly object pendingLock = new object();

        public event EventHandler StateChanged;

        public MusterViewTracker(Guid musterViewID)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                MusterView view = session.GetObject<MusterView>(musterViewID);
                musterWindow = view.MusterWindow;
                viewPoints = view.Locations?.Entities?.ToList() ?? new List<Entity>();
                musterPoints = session.CreateQuery<Area>().Where(Filter.Equal(nameof(Area.MusterPoint), true)).List().Cast<Entity>()
                    .Concat(session.CreateQuery<Location>().Where(Filter.Equal(nameof(Location.MusterPoint), true)).List()).ToList();
            }
        }

        public void Start()
        {
            ((BaseDBManager)ServerApplication.Current.DbManager).MessagingServices.MessageReceived += DbMessageReceived;
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                IEnumerable<long> users = ((System.Collections.IEnumerable)session.CreateQuery<UserState>().Project(nameof(UserState.ID))).Cast<long>();
                lock (pendingLock)
                    pendingUsers.UnionWith(users);
            }
            StateChanged?.Invoke(this, EventArgs.Empty);
        }

        public List<Entity> GetViewMusterPoints() => viewPoints.Where(IsMusterPoint).ToList();

        public List<Entity> GetViewNonMusterPoints() => viewPoints.Where(p => !IsMusterPoint(p)).ToList();

        public List<Entity> GetOutOfViewMusterPoints() => musterPoints.Where(p => !viewPoints.Any(v => v.ID == p.ID)).ToList();

        public List<MusterUserStateUpdate> GetStateChanges()
        {
            List<long> ids;
            lock (pendingLock)
            {
                ids = pendingUsers.Take(MaxChangesPerCall).ToList();
                pendingUsers.ExceptWith(ids);
            }
            if (ids.Count == 0)
                return new List<MusterUserStateUpdate>();
            // More users are still queued: tell the client to come back for the next segment.
            if (pendingUsers.Count > 0)
                StateChanged?.Invoke(this, EventArgs.Empty);

            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                List<UserState> states = session.CreateQuery<UserState>().Where(Filter.AnyOf(nameof(UserState.ID), ids)).List();
                Dictionary<long, string> names = session.CreateQuery<User>().Where(Filter.AnyOf(nameof(User.ID), ids)).List().ToDictionary(u => u.ID, u => u.Name);
                return states.Select(state => new MusterUserStateUpdate
                {
                    UserID = state.ID,
                    UserState = state,
                    UserName = names.TryGetValue(state.ID, out string name) ? name : null,
                    AreaOrLocationID = state.AreaOrLocation?.ID ?? 0,
                    State = GetMusterState(session, state),
                }).ToList();
            }
        }

        /// <summary>
        /// A user at one of the view's muster points (updated within the muster window, unless it is zero) is
        /// mustered in view; at a muster point outside the view, mustered out of view; anywhere else, outside muster.
        /// </summary>
        private MusterState GetMusterState(ISession session, UserState state)
        {
            if (permissions != null && !permissions.HasAccess(session, typeof(User), state.ID))
                return MusterState.NoPermissions;
            Entity at = state.AreaOrLocation;
            bool recent = musterWindow == TimeSpan.Zero || DateTime.Now - state.TimeStamp <= musterWindow;
            if (at == null || !recent || !musterPoints.Any(p => p.ID == at.ID))
                return MusterState.OutsideMuster;
            return viewPoints.Any(v => v.ID == at.ID) ? MusterState.Safe : MusterState.OutsideMuster_InView;
        }

        private bool IsMusterPoint(Entity point) => musterPoints.Any(p => p.ID == point.ID);

        private void DbMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            if (!(e.Message is DataChangedMessage change) || !typeof(UserState).IsAssignableFrom(change.EntityType))
                return;
            lock (pendingLock)
                pendingUsers.UnionWith(change.Identities.OfType<long>());
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
