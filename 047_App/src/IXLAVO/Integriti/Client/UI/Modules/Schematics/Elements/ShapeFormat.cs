/*
 * Holds the optional formatting and two-frame animation settings applied to a shape when a
 * presenter rule fires. A null property means the setting is not set. The Color? properties are
 * excluded from XML, so each colour is also exposed as an ARGB integer string for serialization.
 * The per-frame properties are views onto the AnimationFrames list, which is brought to exactly
 * two entries on demand, so serialized frame data lives in that list. Clone copies the frames
 * separately, and ToString summarizes whichever plain format settings are set.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using App.Schematics;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements
{
    public class ShapeFormat : FormatBase
    {
        /// <summary>
        /// Backing store for both animation frames: index 0 is frame 1 and index 1 is frame 2. The
        /// list is serialized, while the frame accessor properties below are not.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public List<ShapeAnimationFrame> AnimationFrames { get; set; } = new List<ShapeAnimationFrame>();

        #region ctor
        /// <summary>
        /// Default Constructor required for serialization
        /// </summary>
        public ShapeFormat()
        {
        }
        #endregion
        #region FormatProperties
        /// <summary>
        /// Each nullable setting is null when the rule does not change it, and ToString lists only
        /// the settings that have a value.
        /// </summary>
        [IRCategory("Format Settings")]
        [IRDisplayName("Show Outline")]
        public bool? DrawOutline { get; set; }

        [IRCategory("Format Settings")]
        [IRDisplayName("Outline Thickness")]
        public int? OutlineThickness { get; set; }

        [IRCategory("Format Settings")]
        [IRDisplayName("Opacity")]
        public byte? Opacity { get; set; }

        [IRCategory("Format Settings")]
        [IRDisplayName("Interior Colour")]
        [XmlIgnore]
        public Color? InteriorColor { get; set; }

        [Browsable(false)]
        public string InteriorColorXml
        {
            // Writes the colour as a signed decimal ARGB integer; opaque red, for example, becomes
            // "-65536". Both null and Color.Empty are written as null.
            get => InteriorColor.HasValue && InteriorColor.Value != Color.Empty
                ? InteriorColor.Value.ToArgb().ToString() : null;
            set
            {
                // Any text that is not an integer, including null, reads back as no colour, so a
                // stored Color.Empty comes back as null.
                if (int.TryParse(value, out var result))
                    InteriorColor = Color.FromArgb(result);
                else
                    InteriorColor = null;
            }
        }


        [IRCategory("Format Settings")]
        [IRDisplayName("Outline Colour")]
        [XmlIgnore]
        public Color? OutlineColor { get; set; }

        [Browsable(false)]
        public string OutlineColorXml
        {
            // Uses the same encoding as InteriorColorXml: the ARGB integer as text, or null for no
            // colour or Color.Empty.
            get => OutlineColor.HasValue && OutlineColor.Value != Color.Empty
                ? OutlineColor.Value.ToArgb().ToString() : null;
            set
            {
                // Missing or unparsable text clears the colour.
                if (int.TryParse(value, out var result))
                    OutlineColor = Color.FromArgb(result);
                else
                    OutlineColor = null;
            }
        }
        #endregion

        #region Animation Settings

        /// <summary>
        /// A list of exactly two frames is kept as is. Any other count, such as zero, one or three,
        /// is cleared and replaced by two default frames, discarding the existing entries.
        /// </summary>
        private void InitDefaultAnimationFrames()
        {
            if (AnimationFrames.Count == 2)
                return;

            AnimationFrames.Clear();
            AnimationFrames.Add(new ShapeAnimationFrame());
            AnimationFrames.Add(new ShapeAnimationFrame());
        }

        /// <summary>
        /// Every frame accessor goes through here, so even reading a frame property can reset a
        /// list that does not hold exactly two frames.
        /// </summary>
        private ShapeAnimationFrame GetAnimationFrame(int frameIndex)
        {
            InitDefaultAnimationFrames();
            return AnimationFrames[frameIndex];
        }

        /// <summary>
        /// The mode and transition are stored on the format itself rather than in a frame, so they
        /// apply to both frames.
        /// </summary>
        [IRDescription("")]
        [IRCategory("Animation Settings")]
        [IRDisplayName("Animation")]
        public AnimationModes AnimationMode { get; set; }

        [IRCategory("Animation Settings")]
        [IRDescription("Describes wheather the transition between animation frames should be gradual  or stepped.")]
        [IRDisplayName("Transition Mode")]
        public AnimationTransitionModes AnimationTransitionMode { get; set; }

        #region Frame 1
        /// <summary>
        /// Frame 1 properties read and write AnimationFrames[0]. They are XmlIgnore because the
        /// list already carries these values.
        /// </summary>
        [IRCategory("Animation Frame 1"), XmlIgnore]
        [IRDescription("The time (milliseconds) taken to transition to this frame.")]
        [IRDisplayName("Animation Duration (ms)")]
        public uint AnimationDuration1
        {
            get => GetAnimationFrame(0).Duration;
            set => GetAnimationFrame(0).Duration = value;
        }

        /// <summary>
        /// The byte type limits opacity to 0 through 255, and null means the frame does not set it.
        /// </summary>
        [IRCategory("Animation Frame 1")]
        [IRDescription("Opacity between 0 and 255"), XmlIgnore]
        [IRDisplayName("Opacity")]
        public byte? AnimationOpacity1
        {
            get => GetAnimationFrame(0).Opacity;
            set => GetAnimationFrame(0).Opacity = value;
        }

        [IRCategory("Animation Frame 1"), XmlIgnore]
        [IRDescription("The animation frame 1 fill color")]
        [IRDisplayName("Fill Colour")]
        public Color? AnimationFillColor1
        {
            get => GetAnimationFrame(0).FillColor;
            set => GetAnimationFrame(0).FillColor = value;
        }

        [IRCategory("Animation Frame 1"), XmlIgnore]
        [IRDescription("The animation frame 1 border color")]
        [IRDisplayName("Outline Colour")]
        public Color? AnimationStrokeColor1
        {
            get => GetAnimationFrame(0).StrokeColor;
            set => GetAnimationFrame(0).StrokeColor = value;
        }

        [IRCategory("Animation Frame 1"), XmlIgnore]
        [IRDescription("The animation frame 1 border thickness")]
        [IRDisplayName("Outline Thickness")]
        public int? AnimationStrokeWidth1
        {
            get => GetAnimationFrame(0).StrokeWidth;
            set => GetAnimationFrame(0).StrokeWidth = value;
        }
        #endregion
        #region Frame 2

        /// <summary>
        /// Frame 2 properties mirror frame 1 but work on AnimationFrames[1].
        /// </summary>
        [IRCategory("Animation Frame 2"), XmlIgnore]
        [IRDescription("The time (milliseconds) taken to transition to this frame.")]
        [IRDisplayName("Animation Duration (ms)")]
        public uint AnimationDuration2
        {
            get => GetAnimationFrame(1).Duration;
            set => GetAnimationFrame(1).Duration = value;
        }

        [IRCategory("Animation Frame 2")]
        [IRDescription("Opacity between 0 and 255"), XmlIgnore]
        [IRDisplayName("Opacity")]
        public byte? AnimationOpacity2
        {
            get => GetAnimationFrame(1).Opacity;
            set => GetAnimationFrame(1).Opacity = value;
        }

        [IRCategory("Animation Frame 2"), XmlIgnore]
        [IRDescription("The animation frame 2 fill colour")]
        [IRDisplayName("Fill Color")]
        public Color? AnimationFillColor2
        {
            get => GetAnimationFrame(1).FillColor;
            set => GetAnimationFrame(1).FillColor = value;
        }

        [IRCategory("Animation Frame 2"), XmlIgnore]
        [IRDescription("The animation frame 2 border colour")]
        [IRDisplayName("Outline Colour")]
        public Color? AnimationStrokeColor2
        {
            get => GetAnimationFrame(1).StrokeColor;
            set => GetAnimationFrame(1).StrokeColor = value;
        }

        [IRCategory("Animation Frame 2"), XmlIgnore]
        [IRDescription("The animation frame 2 border thickness")]
        [IRDisplayName("Outline Thickness")]
        public int? AnimationStrokeWidth2
        {
            get => GetAnimationFrame(1).StrokeWidth;
            set => GetAnimationFrame(1).StrokeWidth = value;
        }
        #endregion
        #endregion

        /// <summary>
        /// MemberwiseClone copies the nullable and enum settings by value, so only the frame list
        /// needs rebuilding. A null list stays null in the clone.
        /// </summary>
        public FormatBase Clone()
        {
            // The clone gets its own AnimationFrames list with copies of each frame.
            var clone = (ShapeFormat)MemberwiseClone();
            clone.AnimationFrames = AnimationFrames?.ConvertAll(f => new ShapeAnimationFrame
            {
                Duration = f.Duration,
                Opacity = f.Opacity,
                FillColor = f.FillColor,
                StrokeColor = f.StrokeColor,
                StrokeWidth = f.StrokeWidth
            });
            return clone;
        }

        /// <summary>
        /// Builds a comma-separated summary of the settings that have values, using translated
        /// labels. For example, DrawOutline true and Opacity 128 give "Show Outline, Opacity: 128"
        /// before translation. Animation settings are not included.
        /// </summary>
        public override string ToString()
        {
            var value = "";
            if (DrawOutline.HasValue)
                value += DrawOutline.Value ? TS.Translate("Show Outline") : TS.Translate("Hide Outline");
            if (OutlineThickness.HasValue)
            {
                if (!string.IsNullOrEmpty(value))
                    value += ", ";
                value += TS.Translate("Thickness: ") + OutlineThickness.Value;
            }
            if (Opacity.HasValue)
            {
                if (!string.IsNullOrEmpty(value))
                    value += ", ";
                value += TS.Translate("Opacity: ") + Opacity.Value;
            }
            if (InteriorColor.HasValue)
            {
                // Color.Empty is treated as unset and left out. Only R, G and B are shown, never
                // alpha.
                if (InteriorColor.Value != Color.Empty)
                {
                    if (!string.IsNullOrEmpty(value))
                        value += ", ";
                    value += TS.Translate("Interior: ") + "R=" + InteriorColor.Value.R + " G=" + InteriorColor.Value.G + " B=" + InteriorColor.Value.B;
                }
            }
            if (OutlineColor.HasValue)
            {
                if (OutlineColor.Value != Color.Empty)
                {
                    if (!string.IsNullOrEmpty(value))
                        value += ", ";
                    value += TS.Translate("Outline: ") + "R=" + OutlineColor.Value.R + " G=" + OutlineColor.Value.G + " B=" + OutlineColor.Value.B;
                }
            }
            return value;
        }
    }
}
