namespace SaltoPlugin
{
    /// <summary>
    /// Salto command to delete a key via an encoder
    /// </summary>
    public class DeleteKeyViaEncoderData : BaseCommand
    {
        #region Fields

        /// <summary>
        /// Field member for EncoderID
        /// </summary>
        private string encoderID;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Parameterless constructor needed by XmlSerializer.
        /// </summary>
        public DeleteKeyViaEncoderData()
        {
           
        }

        /// <summary>The settings the description hands out when none are stored.</summary>
        public static DeleteKeyViaEncoderData Default()
        {
            return new DeleteKeyViaEncoderData();
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the ID of the encoder
        /// </summary>
        public string EncoderID
        {
            get
            {
                return this.encoderID;
            }

            // Stored as given; null or empty is not rejected.
            set
            {
                this.encoderID = value;
            }
        }

        #endregion Properties
    }
}
