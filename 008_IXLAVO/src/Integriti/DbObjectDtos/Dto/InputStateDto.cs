namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Input state dto ( aka Zone State)
    /// </summary>
    public class InputStateDto : EntityStateDto
    {
        /// <summary>
        /// Input state mask together with a display string; the two are set independently.
        /// </summary>
        private ZoneStatesDto stateMask;
        private string displayValue;

        public ZoneStatesDto StateMask
        {
            get { return stateMask; }
            set { stateMask = value; }
        }

        public string DisplayValue
        {
            get { return displayValue; }
            set { displayValue = value; }
        }
    }
}
