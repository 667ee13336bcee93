namespace IXLAVO.Integriti.DbObjects
{ 
    /// <summary>
    /// A CCTV camera that can be used for live video viewing and ANPR on this authorisation system.
    /// </summary>
    [ORM.Mapping.TypeIdAttribute(IntegratedDeviceType.Camera)]
    [Util.Translation.EntityDisplayName("CCTV Camera", "CCTV Cameras")]
    [ORM.Mapping.Union]
    public class CCTVCamera : IntegratedDeviceEndpoint
    {
        /// <summary>
        /// Create a new Camera
        /// </summary>
        public CCTVCamera()
        { }

        /// <summary>
        /// Integrated Device Type (Camera)
        /// </summary>
        protected override IntegratedDeviceType Type
        {
            // This must stay Camera to agree with the TypeIdAttribute on the class.
            get { return IntegratedDeviceType.Camera; }
        }

        /// <summary>
        /// Enable LPR Mode for this camera. This will allow this camera to perform badging / allow or deny access using ANPR.
        /// </summary>
        [Util.Translation.IRCategory("License Plate Recognition")]
        [Util.Translation.IRDescription("Select whether to use License Plate Recognition for this camera and which reader to use. This will allow license plates recognised by this camera to be used to unlock an associated Door or Reader.")]
        [Util.Translation.IRDisplayName("License Plate Recognition Mode")]
        [ORM.Mapping.Column]
        public LPRMode LprEnabled { get; set; }

        /// <summary>
        /// The chosen Reader Module for this device to badge LPR numbers at. If not set, badges will be allocated at the Outside Reader of the first Door associated with this Camera.
        /// </summary>
        [Util.Translation.IRDisplayName("License Plate Recognition Reader Module")]
        [Util.Translation.IRCategory("License Plate Recognition")]
        [Util.Translation.IRDescription("Select the Reader Module to badge any license plates recognised by this camera at.\r\nIf not set, license plates will be badged at the Outside Reader of the first Door associated with this Camera.")]
        [ORM.Mapping.ManyToOne(ColumnName = "LANModuleBase_ID")]
        public LANModuleBase LprReaderModule { get; set; }

        /// <summary>
        /// The chosen reader number on the chosen Reader Module. This is the reader that any license plate numbers recognised by this camera will be badged at.
        /// </summary>
        [Util.Translation.IRDescription("Select the Reader Number of the Reader on the selected Reader Module to badge any license plates recognised by this camera at.")]
        [ORM.Mapping.Column]
        [Util.Translation.IRDisplayName("License Plate Recognition Reader Number")]
        [Util.Translation.IRCategory("License Plate Recognition")]
        public int LprReaderNumber { get; set; }

        /// <summary>
        /// PTZ Control Supported
        /// </summary>
        public override bool PtzControlSupported
        {
            // Pan-tilt-zoom is reported for every camera record regardless of its configuration.
            get { return true; }
        }

        /// <summary>
        /// Default Parent Device Goup Type
        /// </summary>
        public override IntegratedDeviceType DefaultParentType
        {
            // When no parent is chosen, a camera is placed under a recorder.
            get { return IntegratedDeviceType.Recorder; }
        }
        
        /// <summary>
        /// Set class defaults
        /// </summary>
        protected override void Preconstructor()
        {
            // The base defaults are applied first so that this assignment is made last and is not
            // overwritten by anything the base sets.
            base.Preconstructor();
            // Every camera starts with live video enabled. Because this is only a default, the
            // stored value can still change it after construction.
            VideoStreamingSupported = true;
        }

        /// <summary>
        /// Dynamically define which properties are visible for this CCTV Camera.
        /// </summary>
        /// <param name="propertyName">Name of the property to check</param>
        public override bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                // Only display the Lpr Reader Module and Lpr Reader Number if the Camera is configured to use a Reader
                case nameof(LprReaderModule):
                // nameof keeps these case labels in step with the property names if the properties
                // are renamed. A plain string literal would silently stop matching.
                case nameof(LprReaderNumber):
                    // LprEnabled is still stored when it is not SelectedReader, and
                    // LprReaderModule and LprReaderNumber keep whatever values they had. Hiding
                    // them here only affects what is shown, not what is saved, so a mode change
                    // does not clear them.
                    return LprEnabled == LPRMode.SelectedReader;
                default:
                    // Any property not listed above keeps the base class's visibility rule,
                    // including the inherited properties.
                    return base.IsPropertyVisible(propertyName);
            }
        }

    }
}
