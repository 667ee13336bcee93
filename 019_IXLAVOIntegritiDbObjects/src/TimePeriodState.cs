/*
 * Persists whether a time period entity is valid, as a single mapped Valid column stored under the
 * TimePeriod state type id. Apart from its constructors it only reports its StateType, so any
 * status text or display hint is inherited from EntityState.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeId(EntityStateType.TimePeriod)]
    [Union]
    public class TimePeriodState : EntityState
    {
        #region Property Members

        [IRDisplayName("Is Valid")]
        [Column]
        public bool Valid
        {
            get { return _valid; }
            set { _valid = value; }
        }

        private bool _valid;

        #endregion

        #region Constructors

        public TimePeriodState(long id) : base(id)
        {
        }

        public TimePeriodState()
        {
        }

        #endregion

        protected override EntityStateType StateType => EntityStateType.TimePeriod;


    }
}
