/*
 * Holds the image settings of a schematic element, edited through attribute-described properties
 * and persisted with XmlSerializer. The bitmap lives in DisplayImage, which owns it and disposes
 * it on replacement. It reaches XML as a byte array through DisplayImageSerialized, which also
 * keeps the stream the loaded bitmap was read from. Two animation frames are stored in the
 * serialized AnimationFrames list and edited through flat per-frame properties, all routed through
 * GetAnimationFrame, which first forces the list to exactly two entries. Clone produces a copy
 * with its own frames and bitmap.
 */
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using System.Xml.Serialization;
using System.Drawing;
using System.ComponentModel;
using System.Xml;
using IXLAVO.Util.Translation;
using System.IO;
using System.Drawing.Design;
using System.ComponentModel.DataAnnotations;
using IXLAVO.Util;
using App.Schematics;



namespace IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements
{
    public class ImageFormat : FormatBase, IImageDisplay, IFormatSettings
    {
        /// <summary>
        /// Holds the stream behind the bitmap built by the DisplayImageSerialized setter. A Bitmap
        /// created from a stream needs that stream open for the bitmap's lifetime, so the stream is
        /// kept here and disposed only when the next byte array is assigned.
        /// </summary>
        MemoryStream m_bitmapStream;
        /// <summary>
        /// Bitmap owned by this format; the DisplayImage setter disposes it when another one is
        /// assigned.
        /// </summary>
        Bitmap m_displayImage;

     
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public List<ImageAnimationFrame> AnimationFrames { get; set; } = new List<ImageAnimationFrame>();


        public ImageFormat() : base() { }

        [XmlIgnore]
        [IRDescriptionAttribute("Image to use. Ensure the size of images and any overlays used are the same.")]
        [IRCategoryAttribute("Format Settings")]
        [IRDisplayNameAttribute("Display Image")]
        public Bitmap DisplayImage {
            get {
                return m_displayImage;
            }
            set {
                // Assigning the bitmap already held must do nothing; otherwise the code below
                // would dispose it and then keep the disposed instance.
                if (m_displayImage == value) {
                    return;
                }

                // The old bitmap is disposed on replacement, so anyone still holding it, for
                // example from GetDisplayImage, must not use it afterwards.
                if (m_displayImage != null) {
                   m_displayImage.Dispose();
                }

                m_displayImage = value;
            }
        }

        [XmlElement("DisplayImage")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public byte[] DisplayImageSerialized {
            get {
                if (this.DisplayImage == null)
                    return null;
                using (var ms = new MemoryStream()) {
                    // Re-encodes the image in its RawFormat, the format it was loaded in, and
                    // XmlSerializer writes the returned bytes as base64 text. A null image yields
                    // null, so the element is left out.
                    this.DisplayImage.Save(ms, this.DisplayImage.RawFormat);
                    return ms.ToArray();
                }
            }
            set {
                // The old stream is captured first and disposed last. The DisplayImage setter
                // disposes the old bitmap, which was read from that stream, so releasing the
                // stream earlier would pull it from under a live bitmap.
                MemoryStream prevStream = m_bitmapStream;
                if (value == null) {
                    this.DisplayImage = null;
                }
                else {
                    // The stream stays referenced in m_bitmapStream because the new Bitmap depends
                    // on it staying open.
                    m_bitmapStream = new MemoryStream(value);
                    this.DisplayImage = new Bitmap(m_bitmapStream);
                }

                if (prevStream != null) {
                    prevStream.Dispose();
                }
            }
        }

        [IRDescriptionAttribute("Sets the opacity of the image. \nValue should be between 0 and 255.")]
        [IRCategoryAttribute("Format Settings")]
        [IRDisplayNameAttribute("Image Opacity")]
        public byte? ImageOpacity { get; set; }

        [IRDescriptionAttribute("Check to use this image as an overlay over another image")]
        [IRDisplayNameAttribute("Use Image as Overlay")]
        [IRCategoryAttribute("Format Settings")]
        public bool Overlay { get; set; }

      
        [IRDescriptionAttribute("True to animate once, False to animate continuously. Note: Only affects animated images and if animated, overlays won't work")]
        [IRDisplayNameAttribute("Animate Once")]
        [IRCategoryAttribute("Format Settings")]
        public bool? AnimateOnce { get; set; }

        /// <summary>
        /// The frames are copied, so editing a frame on the clone leaves the source alone. The
        /// bitmap is cloned so that each format owns and disposes its own image.
        /// </summary>
        public FormatBase Clone() {
            // Only the members assigned below are copied; anything declared in FormatBase keeps
            // whatever the new instance's constructor gives it.
            ImageFormat fmt = new ImageFormat();
            fmt.ImageOpacity = this.ImageOpacity;
            fmt.Overlay = this.Overlay;
            fmt.AnimateOnce = this.AnimateOnce;

            fmt.SvgXML = this.SvgXML;

            fmt.AnimationMode = this.AnimationMode;
            fmt.AnimationTransitionMode = this.AnimationTransitionMode;
            fmt.BackgroundAnimationShape = this.BackgroundAnimationShape;

            fmt.AnimationFrames = this.AnimationFrames?.ConvertAll(f => new ImageAnimationFrame() {
                Duration = f.Duration,
                BackgroundShapeSize = f.BackgroundShapeSize,
                BackgroundShapeOpacity = f.BackgroundShapeOpacity,
                BackgroundShapeFillColor = f.BackgroundShapeFillColor
            });

            if (this.DisplayImage != null) {
                fmt.DisplayImage = this.DisplayImage.Clone() as Bitmap;
            }

            return fmt;
        }



        /// <summary>
        /// Returns the owned instance, not a copy, so callers must not dispose it.
        /// </summary>
        public System.Drawing.Image GetDisplayImage() {
            return this.DisplayImage;
        }

     
        [IRDescriptionAttribute("The SVG document")]
        [IRDisplayNameAttribute("SVG XML")]
        [DataType(DataType.MultilineText)]
        [IRCategoryAttribute("Format Settings")]
        [Browsable(false)]
        public string SvgXML { get; set; }

        private void InitDefaultAnimationFrames() {
            // Any count other than two is replaced by two fresh frames with sizes 100 and 125,
            // discarding the old frames. That covers an empty list after construction as well as
            // three frames loaded from XML.
            if (AnimationFrames.Count == 2) {
                return;
            }

            //Add 2 frames

            AnimationFrames.Clear();
       
            AnimationFrames.Add(new ImageAnimationFrame() {
                BackgroundShapeSize = 100
            });

            AnimationFrames.Add(new ImageAnimationFrame() {
                BackgroundShapeSize = 125
            });

        }

        /// <summary>
        /// Every frame property getter and setter comes through here, so even reading one may
        /// rewrite AnimationFrames; merely showing the format in a property grid can add the
        /// default frames. After initialisation, only indexes 0 and 1 are valid.
        /// </summary>
        private ImageAnimationFrame GetAnimationFrame(int frameIndex) {
            InitDefaultAnimationFrames();

            return AnimationFrames[frameIndex];
        }

        [IRCategoryAttribute("Animation Settings")]
        [IRDisplayNameAttribute("Animation")]
        [IRDescriptionAttribute("")]
        public AnimationModes AnimationMode { get; set; }

        [IRDisplayNameAttribute("Transition Mode")]
        [IRDescriptionAttribute("Describes wheather the transition between animation frames should be gradual or stepped.")]
        [IRCategoryAttribute("Animation Settings")]
        public AnimationTransitionModes AnimationTransitionMode { get; set; }

        [IRCategoryAttribute("Animation Settings")]
        [IRDisplayNameAttribute("Animation Shape")]
        [IRDescriptionAttribute("Select the shape to be used for animation")]
        public BackgroundAnimationShapes BackgroundAnimationShape { get; set; }

        [XmlIgnore]
        [IRDisplayNameAttribute("Animation Duration (ms)")]
        [IRDescriptionAttribute("The time (milliseconds) taken to transition to this frame.")]
        [IRCategoryAttribute("Animation Frame 1")]
        public uint AnimationDuration1 {
            // Frame 1 maps to index 0 and frame 2 to index 1. Each of these properties is
            // XmlIgnore because its value already travels in AnimationFrames.
            get {
                return GetAnimationFrame(0).Duration;
            }
            set {
                GetAnimationFrame(0).Duration = value;
            }
        }

        [XmlIgnore]
        [IRDisplayNameAttribute("Opacity")]
        [IRDescriptionAttribute("Opacity between 0 and 255")]
        [IRCategoryAttribute("Animation Frame 1")]
        public byte? AnimationOpacity1 {
            get {
                return GetAnimationFrame(0).BackgroundShapeOpacity;
            }
            set {
                GetAnimationFrame(0).BackgroundShapeOpacity = value;
            }
        }

        [XmlIgnore]
        [IRDescriptionAttribute("The animation frame 1 colour")]
        [IRCategoryAttribute("Animation Frame 1")]
        [IRDisplayNameAttribute("Colour")]
        public Color? AnimationFillColor1 {
            get {
                return GetAnimationFrame(0).BackgroundShapeFillColor;

            }
            set {
                GetAnimationFrame(0).BackgroundShapeFillColor = value;
            }
        }

        [XmlIgnore]
        [IRDisplayNameAttribute("Size (%)")]
        [IRCategoryAttribute("Animation Frame 1")]
        [IRDescriptionAttribute("The size of the selected shape: 100% equal's to same size as element.")]
        public uint AnimationSize1 {
            get {
                // Defaults to 100 from InitDefaultAnimationFrames, against 125 for frame 2.
                return GetAnimationFrame(0).BackgroundShapeSize;
            }
            set {
                GetAnimationFrame(0).BackgroundShapeSize = value;
            }
        }

        [XmlIgnore]
        [IRDisplayNameAttribute("Animation Duration (ms)")]
        [IRCategoryAttribute("Animation Frame 2")]
        [IRDescriptionAttribute("The time (milliseconds) taken to transition to this frame.")]
        public uint AnimationDuration2 {
            get {
                return GetAnimationFrame(1).Duration;

            }
            set {
                GetAnimationFrame(1).Duration = value;
            }
        }


        [XmlIgnore]
        [IRCategoryAttribute("Animation Frame 2")]
        [IRDisplayNameAttribute("Opacity")]
        [IRDescriptionAttribute("Opacity between 0 and 255")]
        public byte? AnimationOpacity2 {
            get {
                return GetAnimationFrame(1).BackgroundShapeOpacity;
            }
            set {
                GetAnimationFrame(1).BackgroundShapeOpacity = value;
            }
        }

        [XmlIgnore]
        [IRDisplayNameAttribute("Colour")]
        [IRDescriptionAttribute("The animation frame 2 colour")]
        [IRCategoryAttribute("Animation Frame 2")]
        public Color? AnimationFillColor2 {
            get {
                return GetAnimationFrame(1).BackgroundShapeFillColor;
            }
            set {
                GetAnimationFrame(1).BackgroundShapeFillColor = value;
            }
        }

        [XmlIgnore]
        [IRCategoryAttribute("Animation Frame 2")]
        [IRDisplayNameAttribute("Size (%)")]
        [IRDescriptionAttribute("The size of the selected shape: 100% is equal to the same size as element.")]
        public uint AnimationSize2 {
            get {
                return GetAnimationFrame(1).BackgroundShapeSize;
            }
            set {
                GetAnimationFrame(1).BackgroundShapeSize = value;
            }
        }
  
    }
  
}
