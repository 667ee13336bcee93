namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures.Ptz
{
    /// <summary>
    /// A preset command (invoke, delete) for one camera: the camera, the preset and the action.
    /// </summary>
    public class IRVideoPtzPresetParameters : IRVideoPtzParametersBase
    {
        public IRVideoPtzPresetParameters(string cameraID, string presetID, IRVideoPtzCommandTypes action) : base(cameraID, action)
        {
            this.presetID = presetID;
        }

        public string presetID { get; }
    }

    /// <summary>
    /// Adds or renames a preset: the camera, the preset number and its name.
    /// </summary>
    public class IRVideoPtzAddPresetParameters : IRVideoPtzParametersBase
    {
        public IRVideoPtzAddPresetParameters(string cameraID, int presetID, string presetName, IRVideoPtzCommandTypes action) : base(cameraID, action)
        {
            this.presetID = presetID;
            this.presetName = presetName;
        }

        public int presetID { get; }
        public string presetName { get; }
    }
}
