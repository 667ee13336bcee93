using System;

namespace IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures.Ptz;

/// <summary>
/// Omitting action makes this a rotate command; equality also compares the base record's fields.
/// </summary>
public record IRVideoPtzParameters(string cameraID, int pan, int tilt, int speed, IRVideoPtzCommandTypes action = IRVideoPtzCommandTypes.rotate)
    : IRVideoPtzParametersBase(cameraID, action), IEquatable<IRVideoPtzParameters>
{
    public int pan { get; init; } = pan;
    public int tilt { get; init; } = tilt;
    public int speed { get; init; } = speed;
}
