namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// General variable state dto
    /// </summary>
    public class GeneralVariableStateDto : EntityStateDto
    {
        /// <summary>
        /// Defaults to 0; the full int range is allowed, with no bounds check.
        /// </summary>
        private int value;

        public GeneralVariableStateDto() { }

        /// <summary>
        /// Value of the General variable
        /// </summary>
        public int Value
        {
            get { return value; }
            set { this.value = value; }
        }
    }
}
