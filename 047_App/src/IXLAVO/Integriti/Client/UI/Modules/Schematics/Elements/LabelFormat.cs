/*
 * Holds the text-label settings of a schematic element: format strings, the flags in the Format
 * Settings (Old) category, text opacity and colour, label position and two animation frames.
 * TextColour is XmlIgnore and is persisted instead through TextColourXml as a signed ARGB integer
 * string. The per-frame properties are XmlIgnore views onto the serialized AnimationFrames list,
 * reached through GetAnimationFrame, which resets the list to two default frames whenever its
 * count differs. ToString summarises the settings, preferring the format string and otherwise
 * joining the Old fields and the colour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IXLAVO.Util.Translation;
using IXLAVO.Integriti.DbObjects;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Design;
using IXLAVO.Util.FormatString;
using IXLAVO.Util;
using App.Schematics;

namespace IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements
{

    public class LabelFormat : FormatBase
    {




        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public List<LabelAnimationFrame> AnimationFrames { get; set; } = new List<LabelAnimationFrame>();

        public LabelFormat()
            : base() {
        }

        [FormatString]
        [IRCategoryAttribute("Format Settings")]
        [IRDisplayNameAttribute("String Format")]
        public string FormatString { get; set; }

        [FormatString]
        [IRDisplayNameAttribute("Status/Hover Text")]
        [IRCategoryAttribute("Format Settings")]
        public string StatusFormatString { get; set; }

        /// <summary>
        /// Nullable so that ToString can tell unset, which it omits from the summary, from an
        /// explicit false, which it shows as a Hide phrase.
        /// </summary>
        [IRCategoryAttribute("Format Settings (Old)")]
        [IRDisplayNameAttribute("Old: Use Name For Text")]
        [IRDescriptionAttribute("Display the name of the object (NOTE: Using the \"String Format\" field will override this option)")]
        [Visibility(VisLevel.Internal)]
        public bool? UseNameForLabel { get; set; }

        [IRCategoryAttribute("Format Settings (Old)")]
        [IRDescriptionAttribute("Display the state of the object (NOTE: Using the \"String Format\" field will override this option)")]
        [Visibility(VisLevel.Internal)]
        [IRDisplayNameAttribute("Old: Use State For Text")]
        public bool? UseStateForLabel { get; set; }

        [IRDescriptionAttribute("Display the alarm count of the object (NOTE: Using the \"String Format\" field will override this option)")]
        [IRCategoryAttribute("Format Settings (Old)")]
        [Visibility(VisLevel.Internal)]
        [IRDisplayNameAttribute("Old: Use Alarm Count For Text")]
        public bool? UseAlarmCountForLabel { get; set; }

        [IRDisplayNameAttribute("Old: Additional Text")]
        [IRCategoryAttribute("Format Settings (Old)")]
        [Visibility(VisLevel.Internal)]
        [IRDescriptionAttribute("Additional text to display (NOTE: Using the \"String Format\" field will override this option)")]
        public string AdditionalText { get; set; }


        [IRDisplayNameAttribute("Text Opacity")]
        [IRCategoryAttribute("Format Settings")]
        [IRDescriptionAttribute("Sets the opacity of the text. \nValue should be between 0 and 255.")]
        public byte? TextOpacity { get; set; }

        [IRDescriptionAttribute("Sets the colour of the label text.")]
        [XmlIgnore]
        [IRDisplayNameAttribute("Text Colour")]
        [IRCategoryAttribute("Format Settings")]
        public Color? TextColour { get; set; }

        [Browsable(false)]
        public string TextColourXml {
            get {
                // Color.Empty is treated like no colour. It is written as null and comes back from
                // XML as a null TextColour rather than Empty.
                if (!this.TextColour.HasValue || this.TextColour.Value == Color.Empty)
                    return null;

                // ToArgb packs alpha, red, green and blue into one signed int, so opaque red
                // (A=255, R=255, G=0, B=0) becomes "-65536".
                return this.TextColour.Value.ToArgb().ToString();
            }
            set {
                int colourArgb;
                // A null, empty or non-numeric value fails TryParse and clears the colour instead
                // of throwing; "-65536" parses back to opaque red.
                if (int.TryParse(value, out colourArgb)) {
                    this.TextColour = Color.FromArgb(colourArgb);
                } else {
                    this.TextColour = null;
                }
            }
        }

        private void InitDefaultAnimationFrames() {
            // The two defaults here are default-constructed, so their sizes, durations and colours
            // are whatever LabelAnimationFrame starts with. A list loaded with one or three frames
            // is discarded and replaced.
            if (AnimationFrames.Count == 2) {
                return;
            }

            //Add 2 frames

            AnimationFrames.Clear();

            AnimationFrames.Add(new LabelAnimationFrame());
            AnimationFrames.Add(new LabelAnimationFrame());


        }

        /// <summary>
        /// Every per-frame getter and setter calls this, so reading any of them can rewrite
        /// AnimationFrames; valid indexes are 0 and 1.
        /// </summary>
        private LabelAnimationFrame GetAnimationFrame(int frameIndex) {
            InitDefaultAnimationFrames();

            return AnimationFrames[frameIndex];
        }

        [IRDisplayNameAttribute("Animation")]
        [IRDescriptionAttribute("")]
        [IRCategoryAttribute("Animation Settings")]
        public AnimationModes AnimationMode { get; set; }

        [IRDescriptionAttribute("Describes wheather the transition between animation frames should be gradual or stepped.")]
        [IRCategoryAttribute("Animation Settings")]
        [IRDisplayNameAttribute("Transition Mode")]
        public AnimationTransitionModes AnimationTransitionMode { get; set; }

        [XmlIgnore]
        [IRCategoryAttribute("Animation Frame 1")]
        [IRDisplayNameAttribute("Animation Duration (ms)")]
        [IRDescriptionAttribute("The time (milliseconds) taken to transition to this frame.")]
        public uint AnimationDuration1 {
            get {
                // Index 0 backs the Frame 1 properties and index 1 the Frame 2 properties.
                return GetAnimationFrame(0).Duration;
            }
            set {
                GetAnimationFrame(0).Duration = value;
            }
        }

        [IRDescriptionAttribute("Opacity between 0 and 255")]
        [IRCategoryAttribute("Animation Frame 1")]
        [IRDisplayNameAttribute("Text Opacity")]
        [XmlIgnore]
        public byte? AnimationTextOpacity1 {
            get {
                return GetAnimationFrame(0).TextOpacity;
            }
            set {
                GetAnimationFrame(0).TextOpacity = value;
            }
        }

        [XmlIgnore]
        [IRCategoryAttribute("Animation Frame 1")]
        [IRDisplayNameAttribute("Text Colour")]
        [IRDescriptionAttribute("The animation frame 1 text colour")]
        public Color? AnimationTextColor1 {
            get {
                return GetAnimationFrame(0).TextColor;
            }
            set {
                GetAnimationFrame(0).TextColor = value;
            }
        }

        [IRCategoryAttribute("Animation Frame 1")]
        [IRDisplayNameAttribute("Size (%)")]
        [IRDescriptionAttribute("The size of the box containing the text.")]
        [XmlIgnore]
        public uint AnimationSize1 {
            get {
                return GetAnimationFrame(0).Size;
            }
            set {
                GetAnimationFrame(0).Size = value;
            }
        }

        [IRDisplayNameAttribute("Animation Duration (ms)")]
        [IRCategoryAttribute("Animation Frame 2")]
        [XmlIgnore]
        [IRDescriptionAttribute("The time (milliseconds) taken to transition to this frame.")]
        public uint AnimationDuration2 {
            get {
                return GetAnimationFrame(1).Duration;
            }
            set {
                GetAnimationFrame(1).Duration = value;
            }
        }

        [IRDisplayNameAttribute("Text Opacity")]
        [IRDescriptionAttribute("Opacity between 0 and 255")]
        [IRCategoryAttribute("Animation Frame 2")]
        [XmlIgnore]
        public byte? AnimationTextOpacity2 {
            get {
                return GetAnimationFrame(1).TextOpacity;
            }
            set {
                GetAnimationFrame(1).TextOpacity = value;
            }
        }

        [XmlIgnore]
        [IRCategoryAttribute("Animation Frame 2")]
        [IRDisplayNameAttribute("Text Colour")]
        [IRDescriptionAttribute("The animation frame 2 text colour")]
        public Color? AnimationTextColor2 {
            get {
                return GetAnimationFrame(1).TextColor;
            }
            set {
                GetAnimationFrame(1).TextColor = value;
            }
        }

        [XmlIgnore]
        [IRDisplayNameAttribute("Size (%)")]
        [IRCategoryAttribute("Animation Frame 2")]
        [IRDescriptionAttribute("The size of the box containing the text.")]
        public uint AnimationSize2 {
            get {
                return GetAnimationFrame(1).Size;
            }
            set {
                GetAnimationFrame(1).Size = value;
            }
        }

        /// <summary>
        /// Positions 0 to 8 run row by row over a 3x3 grid, with value = row*3 + column;
        /// BottomCenter is row 2, column 1, so 2*3+1 = 7. Disabled sits apart from that range.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum TagPositionTypes
        {
            [IRDescriptionAttribute("Top - Left")]
            TopLeft = 0,

            [IRDescriptionAttribute("Top - Center")]
            TopCenter = 1,

            [IRDescriptionAttribute("Top - Right")]
            TopRight = 2,

            [IRDescriptionAttribute("Center - Left")]
            CenterLeft = 3,

            [IRDescriptionAttribute("Center - Center")]
            CenterCenter = 4,

            [IRDescriptionAttribute("Center - Right")]
            CenterRight = 5,

            [IRDescriptionAttribute("Bottom - Left")]
            BottomLeft = 6,

            [IRDescriptionAttribute("Bottom - Center")]
            BottomCenter = 7,

            [IRDescriptionAttribute("Bottom - Right")]
            BottomRight = 8,

            [IRDescriptionAttribute("Disabled")]
            Disabled = 110

        }

		[IRDisplayName("Label Position")]
        [IRCategory("Format Settings")]
        [IRDescription("Set the position of the label.")]
        public TagPositionTypes? TagPositionType { get; set; }

        /// <summary>
        /// The clone gets its own AnimationFrames list with copies of each frame. Strings and
        /// nullable values need no deep copy.
        /// </summary>
        public FormatBase Clone() {
            // MemberwiseClone copies every field shallowly, including those of FormatBase. The
            // frames list is then replaced, because a shared list would let edits to one format's
            // frames change the other's.
            var clone = (LabelFormat)this.MemberwiseClone();
            clone.AnimationFrames = this.AnimationFrames?.ConvertAll(f => new LabelAnimationFrame() {
                Duration = f.Duration,
                Size = f.Size,
                TextColor = f.TextColor,
                TextOpacity = f.TextOpacity
            });
            return clone;
        }

        public override string ToString() {
            // A non-empty FormatString takes precedence: the summary is the converter's output,
            // and none of the fields below are considered.
            if (!String.IsNullOrEmpty(this.FormatString)) {
                return new FormatStringConverter(null, this.FormatString).GetValue(true);
            }

            StringBuilder builder = new StringBuilder();

            // Each nullable flag contributes only when it has a value, as a Display or Hide phrase
            // passed through TS.Translate. For example, UseNameForLabel true, UseStateForLabel
            // null and TextColour opaque red give "Display Item Name, Text Colour: R=255 G=0 B=0",
            // with the fixed phrases translated.
            if (this.UseNameForLabel.HasValue) {
                builder.Append(this.UseNameForLabel.Value ? TS.Translate("Display Item Name") : TS.Translate("Hide Item Name"));
            }

            if (this.UseStateForLabel.HasValue) {
                // The separator is added only when something is already in the builder, so the
                // summary never starts with a comma.
                if (builder.Length != 0) {
                    builder.Append(", ");
                }

                builder.Append(this.UseStateForLabel.Value ? TS.Translate("Display State Summary") : TS.Translate("Hide State Summary"));
            }

            if (this.UseAlarmCountForLabel.HasValue) {
                if (builder.Length != 0) {
                    builder.Append(", ");
                }

                builder.Append(this.UseAlarmCountForLabel.Value ? TS.Translate("Display Alarm Count") : TS.Translate("Hide Alarm Count"));
            }


            if (this.TextColour.HasValue) {
                // Only red, green and blue are shown; alpha is left out of the summary.
                if (this.TextColour.Value != Color.Empty) {
                    if (builder.Length != 0) {
                        builder.Append(", ");
                    }

                    builder.Append(TS.Translate("Text Colour: ") + "R=" + this.TextColour.Value.R.ToString() + " G=" + this.TextColour.Value.G.ToString() + " B=" + this.TextColour.Value.B.ToString());
                }
            }

            // Whitespace-only AdditionalText is skipped, as are null and empty.
            if (!String.IsNullOrWhiteSpace(this.AdditionalText)) {
                if (builder.Length != 0) {
                    builder.Append(", ");
                }

                builder.Append(TS.Translate("Additional Text: ") + this.AdditionalText);
            }            

            // With nothing set, the result is an empty string.
            return builder.ToString();
        }

    }


}
