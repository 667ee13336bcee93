
namespace IXLAVO.Integriti.DbObjectDtos.Dto
{
    /// <summary>
    /// Door DTO, includes all non image properties
    /// </summary>
    public class DoorDto : ControllerEntityDto
    {
        /// <summary>
        /// Left null when permissions prevent retrieval, so callers must check it before reading.
        /// </summary>
        private DoorConfigurationDto configuration;

        /// <summary>
        /// Field is null if it could not be retrieved due to permissions
        /// </summary>
        public DoorConfigurationDto Configuration
        {
            get { return configuration; }
            set { configuration = value; }
        }
    }
}
