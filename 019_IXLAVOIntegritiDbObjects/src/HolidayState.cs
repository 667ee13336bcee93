/*
 * Persists whether a holiday entity is valid, as a single mapped Valid column stored under the
 * Holiday state type id. Apart from its constructors it only reports its StateType, so any status
 * formatting is inherited from EntityState.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeId(EntityStateType.Holiday)]
    [Union]
    public class HolidayState : EntityState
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

        public HolidayState(long id) : base(id)
        {
        }

        public HolidayState()
        {
        }

        #endregion

        protected override EntityStateType StateType => EntityStateType.Holiday;

        
    }
}
