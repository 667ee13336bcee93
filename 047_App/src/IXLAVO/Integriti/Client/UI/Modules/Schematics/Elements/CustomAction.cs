using System;
using IXLAVO.Integriti.Scheduler.Actions;
using IXLAVO.Util;
using System.IO;
using System.Xml.Serialization;
using System.Drawing;
using System.ComponentModel;

namespace IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements
{
    /// <summary>
    /// Represents a user defined action made available to the user when acting on a schematic element
    /// </summary>
    public class CustomAction
    {
        /// <summary>
        /// Constructor required for Serialization
        /// </summary>
        public CustomAction()
        {
            // Every new action gets a fresh ID; loading saved data then replaces it with the
            // stored one.
            ID = Guid.NewGuid();
        }

        /// <summary>
        /// Unique identifier assigned to this list entry.
        /// </summary>
        public Guid ID { get; set; }

        /// <summary>
        /// The name of this user defined action.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The command executed when the user activates this action
        /// </summary>
        [XmlIgnore]
        public TaskAction Command { get; set; }
        
        /// <summary>
        /// The custom icon to use when the user views this action
        /// </summary>
        [XmlIgnore]
        public Bitmap CustomIcon { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("Command")]
        [Browsable(false)]
        public string CommandXML
        {
            // The command is stored as nested serialized text under the "Command" element.
            get => Command == null ? null : SerializeHelper.SerializeItem(Command);
            set => Command = SerializeHelper.DeserializeItem<TaskAction>(value);
        }

        MemoryStream m_bitmapStream;

        [Browsable(false)]
        [XmlElement("CustomIcon")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public byte[] CustomIconSerialized
        {
            get
            {
                if (CustomIcon == null)
                    return null;

                using (var str = new MemoryStream())
                {
                    // Saving in the bitmap's raw format keeps the original image format, e.g. a
                    // PNG stays PNG.
                    CustomIcon.Save(str, CustomIcon.RawFormat);
                    var bytes = str.ToArray();
                    str.Close();
                    return bytes;
                }
            }
            set
            {
                // The stream must stay open while the bitmap uses it, so the old stream is
                // disposed only after the new icon replaces it.
                var oldStream = m_bitmapStream;
                if (value == null)
                    CustomIcon = null;
                else
                {
                    m_bitmapStream = new MemoryStream(value);
                    CustomIcon = new Bitmap(m_bitmapStream);
                }
                oldStream?.Dispose();
            }
        }

        internal CustomAction Clone()
        {
            return new CustomAction
            {
                ID = ID,
                Name = Name,
                Command = Command?.Clone(),
                CustomIcon = CustomIcon != null ? (Bitmap)CustomIcon.Clone() : null
            };
        }
    }
}
