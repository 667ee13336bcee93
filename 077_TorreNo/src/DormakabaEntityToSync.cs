/*
 * Holds one entity's name, 64-bit id, type, delete flag, delete reason, warning flag and
 * UpdateIntegriti flag; every property except UpdateIntegriti is a get/set pair over a private
 * field, with no validation or side effects.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using System;

namespace TorreNo
{
	/// <summary>
	/// A new instance starts with EntityName null, EntityID 0, both bool flags false and both enum
	/// properties at their zero value, so callers must set every field they rely on.
	/// </summary>
	public class DormakabaEntityToSync
	{
		private string _entityName;
        public string EntityName
        {
            get
            {
                return _entityName;
            }

            set
            {
                _entityName = value;
            }
        }

        private long _entityID;
        public long EntityID
        {
            get
            {
                return _entityID;
            }

            set
            {
                _entityID = value;
            }
        }

        private EntityType _type;
        public EntityType Type
        {
            get
            {
                return _type;
            }

            set
            {
                _type = value;
            }
        }

        private bool _delete;
        /// <summary>
        /// Not linked to DeleteReason: setting either one leaves the other unchanged, so the two
        /// can disagree.
        /// </summary>
        public bool Delete
        {
            get
            {
                return _delete;
            }

            set
            {
                _delete = value;
            }
        }

        private bool _generateWarning;
        public bool GenerateWarning
        {
            get
            {
                return _generateWarning;
            }

            set
            {
                _generateWarning = value;
            }
        }

        /// <summary>
        /// The third party id to publish is the pending change's own (a user's id in the lock
        /// system) rather than the sync result's.
        /// </summary>
        public bool UpdateIntegriti { get; set; }

        /// <summary>
        /// Keeps its previous or default value even when Delete is false.
        /// </summary>
        private EntityChangeDeleteType _deleteReason;
        public EntityChangeDeleteType DeleteReason
        {
            get
            {
                return _deleteReason;
            }

            set
            {
                _deleteReason = value;
            }
        }
    }
}
