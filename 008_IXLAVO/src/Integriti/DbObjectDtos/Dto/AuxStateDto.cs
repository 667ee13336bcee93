using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Aux state object
    /// </summary>
    public class AuxStateDto : EntityStateDto
    {
        private bool isOn;

        /// <summary>
        /// Is this Aux On
        /// </summary>
        public bool IsOn
        {
            get { return isOn; }
            set { isOn = value; }
        }
    }
}
