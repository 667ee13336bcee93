using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.Common.Permissions
{
    public partial class QualEntity
    {
        /// <summary>
        /// How a qualification joins the one above it on the item's path: Or when only one pair on the path is
        /// qualified, And when a group's qualifier and the item's own both apply.
        /// </summary>
        public enum ENUM_ATTEND_LOGIC_OP { Or, And }

        public ENUM_ATTEND_LOGIC_OP Op { get; set; }

        public Entity Entity => m_testEntity;

        public Entity EntityAtPath => m_testEntity;

        /// <summary>
        /// The permission groups (as qualifications of the path) through which the item was reached, outermost first.
        /// </summary>
        public List<QualEntity> Path { get; } = new List<QualEntity>();
    }

    /// <summary>
    /// The controls an entry grants on its item. Permission pairs carry only entry, exit and two-badge flags for
    /// doors, none of these controls, so an entry read from them grants none.
    /// </summary>
    public class ControlType
    {
        public static class Door
        {
            public enum Enums { ExtendDoorTime, LockRequired, ByPassLockdown }
        }

        private readonly HashSet<Enum> controls = new HashSet<Enum>();

        public bool Is(Enum control) => controls.Contains(control);
    }

    /// <summary>
    /// One item a user is permitted, with the qualification and path it was reached by.
    /// </summary>
    public class PermissionEntry
    {
        public long? ItemId => PermissionItem?.ID;

        public Entity PermissionItem { get; set; }

        public QualEntity QualEntity { get; set; }

        public ControlType Control { get; } = new ControlType();

        /// <summary>
        /// The pair, and each group pair above it, belongs in the controllers (started and not expired).
        /// </summary>
        public bool ExistsInLogicit { get; set; }
    }

    public static class UserPermissionEntries
    {
        /// <summary>
        /// The user's permission pairs (the primary group first, then the user's own), each permission group opened
        /// down to the items it holds.
        /// </summary>
        public static List<PermissionEntry> GetPermissions(this User user)
        {
            var entries = new List<PermissionEntry>();
            foreach (var pair in user.PermissionRows)
            {
                AddEntries(pair, new List<QualEntity>(), null, QualEntity.ENUM_ATTEND_LOGIC_OP.Or, true, entries);
            }
            return entries;
        }

        private static void AddEntries(PermissionQPair pair, List<QualEntity> path, Entity outerQualifier, QualEntity.ENUM_ATTEND_LOGIC_OP outerOp,
            bool outerInControllers, List<PermissionEntry> entries)
        {
            if (pair.What == null)
            {
                return;
            }
            var op = outerOp == QualEntity.ENUM_ATTEND_LOGIC_OP.And || (outerQualifier != null && pair.When != null)
                ? QualEntity.ENUM_ATTEND_LOGIC_OP.And : QualEntity.ENUM_ATTEND_LOGIC_OP.Or;
            var inControllers = outerInControllers && pair.BelongsInControllers();
            var qualifier = pair.When ?? outerQualifier;
            var group = pair.What as PermissionGroup;
            if (group != null)
            {
                // A group that holds itself, directly or further down, is opened once.
                if (path.Any(step => step.Entity.ID == group.ID))
                {
                    return;
                }
                var groupPath = new List<QualEntity>(path) { new QualEntity(group, pair.Invert) };
                foreach (var inner in group.PermissionRows)
                {
                    AddEntries(inner, groupPath, qualifier, op, inControllers, entries);
                }
                return;
            }
            var qualEntity = new QualEntity(qualifier, pair.Invert) { Op = op };
            qualEntity.Path.AddRange(path);
            entries.Add(new PermissionEntry { PermissionItem = pair.What, QualEntity = qualEntity, ExistsInLogicit = inControllers });
        }
    }
}
