/*
 * Holds one action's settings as plain data: an ID, the predicates for assert and de-assert, an
 * action type, a qualifying entity with an invert flag, and a wait flag. Each property reads or
 * writes its own private field with no checks, so any value is stored as given, including null for
 * Qualifier.
 */
#pragma warning disable 1591

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    using System;
    public class ActionDto : DBObjectDto
    {
        /// <summary>
        /// Until a value is set, each field keeps its type's default: Guid.Empty for the ID, null
        /// for the qualifier, false for both flags, and the zero value of each enum.
        /// </summary>
        private System.Guid _iD;
        private ActionPredicate _onAssert;
        private ActionPredicate _onDeAssert;
        private ActionType _actionType;
        private EntityDto _qualifier;
        private bool _invertQualifier;
        private bool _waitUntilComplete;

        public Guid ID
        {
            get
            {
                return this._iD;
            }

            set
            {
                this._iD = value;
            }
        }

        public Dto.ActionPredicate OnAssert
        {
            get
            {
                return this._onAssert;
            }

            set
            {
                this._onAssert = value;
            }
        }

        public Dto.ActionPredicate OnDeAssert
        {
            get
            {
                return this._onDeAssert;
            }

            set
            {
                this._onDeAssert = value;
            }
        }

        public ActionType ActionType
        {
            get
            {
                return _actionType;
            }
            set
            {
                _actionType = value;
            }
        }

        /// <summary>
        /// EntityDto is a reference type, so the getter returns the stored object itself, and
        /// changes made through it show up in this action.
        /// </summary>
        public EntityDto Qualifier
        {
            get
            {
                return _qualifier;
            }

            set
            {
                _qualifier = value;
            }
        }

        public bool InvertQualifier
        {
            get
            {
                return _invertQualifier;
            }

            set
            {
                _invertQualifier = value;
            }
        }


        public bool WaitUntilComplete
        {
            get
            {
                return _waitUntilComplete;
            }

            set
            {
                _waitUntilComplete = value;
            }
        }
    }
}
