/*
 * Persists the state of a comms task as three mapped columns: an active flag, a task type and a
 * restart-required flag. SummaryDisplayHint turns these into a colour by comparing the stored Type
 * with the entity's CommsType. FormatStatus turns them into translated status text.
 */
using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeId(EntityStateType.CommsTask)]
    [Union]
    public partial class CommsTaskState : EntityState
    {
        #region Property Members

        [IRDisplayName("Is Active")]
        [Column]
        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }

        private bool _active;

        [Column]
        public CommsTask.CommsTaskType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        private CommsTask.CommsTaskType _type;

        [Column]
        [IRDisplayName("Restart Required")]
        public bool RestartRequired
        {
            get { return _restartrequired; }
            set { _restartrequired = value; }
        }

        private bool _restartrequired;

        #endregion

        #region Constructors

        public CommsTaskState(long id) : base(id)
        {
        }

        public CommsTaskState()
        {
        }

        #endregion

        protected override EntityStateType StateType => EntityStateType.CommsTask;

        /// <summary>
        /// An active state shows Red when obj is a CommsTask whose CommsType differs from Type, and
        /// Green otherwise, so a null or non-CommsTask obj gives Green. An inactive state is always
        /// Normal.
        /// </summary>
        public override StatusDisplayHint SummaryDisplayHint(Entity obj)
        {
            if (this.Active)
            {
                var task = obj as CommsTask;
                if (task != null && task.CommsType != this.Type)
                {
                    return new StatusDisplayHint {Intensity = StatusIntensity.Red};
                }
                return new StatusDisplayHint {Intensity = StatusIntensity.Green};
            }
            else
            {
                return new StatusDisplayHint {Intensity = StatusIntensity.Normal};
            }
        }

        /// <summary>
        /// Example: Active with RestartRequired set gives the translated "Changed - Restart
        /// Required (Active)"; without the flag the result is just "Active" or "Idle".
        /// </summary>
        protected override string FormatStatus()
        {
            string status = this.Active ? TS.Translate("Active") : TS.Translate("Idle");
            if (this.RestartRequired)
                status = TS.TranslateFS("Changed - Restart Required ({0})", status);

            return status;
        }
    }
}
