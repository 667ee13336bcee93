/*
 * Shows a DevExpress button with an optional label and image for a widget. The image, size and
 * label setters store their values and, once the button exists, push the change into it.
 * CreateControl builds the button, applies the stored settings and routes clicks to the virtual
 * OnButtonClick hook and focus to OnGotFocus. RefreshImage gives the button its own copy of the
 * source bitmap, scaled to Width by Height when both are set, and disposes the copy it replaces.
 * For XML the image is stored as its encoded bytes.
 */
using DevExpress.Skins;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Layout;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Util;
using IXLAVO.Util.FormatString;
using IXLAVO.Util.Translation;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Client.UI.Modules.Widgets.Items
{
    public class ButtonItem : WidgetItem
    {
        /// <summary>
        /// Null until CreateControl runs, which is why every setter checks it before touching the
        /// button.
        /// </summary>
        protected DevExpress.XtraEditors.SimpleButton m_button;
        /// <summary>
        /// m_scaledImage is the copy shown on the button and owned by this item, while
        /// m_bitmapImage is the source, which RefreshImage never disposes or resizes.
        /// </summary>
        Bitmap m_scaledImage;
        Bitmap m_bitmapImage;

        /// <summary>
        /// Zero in either dimension means the image is shown at its own size.
        /// </summary>
        int m_width;
        int m_height;
        string m_buttonLabel;
        public ButtonItem()
            : base()
        {
        }

        [IRCategory("Image Settings")]
        [XmlIgnore]
        [IRDisplayName("Button Image")]
        [IRDescription("Sets the image to display on the button")]
        public Bitmap ButtonImage
        {
            get { return m_bitmapImage; }
            set
            {
                m_bitmapImage = value;
                RefreshImage();
            }
        }

        [XmlElement("ButtonImage")]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public byte[] ButtonImageSerialized
        {
            // Encodes in the bitmap's RawFormat, so an image decoded from PNG bytes is written
            // back as PNG.
            get
            {
                // Return in a format which can easily be serialized
                if (ButtonImage == null) return null;

                using (var stream = new MemoryStream())
                {
                    ButtonImage.Save(stream, ButtonImage.RawFormat);
                    return stream.ToArray();
                }
            }
            set
            {
                // Convert from serialized format
                if (value == null)
                {
                    ButtonImage = null;
                    return;
                }

                // The stream is left open because a Bitmap built from a stream needs the stream
                // for its lifetime.
                var stream = new MemoryStream(value);
                ButtonImage = new Bitmap(stream);
            }
        }




        [IRDisplayName("Image Width")]
        [IRDescription("Sets the width of the image displayed on the button")]
        [IRCategory("Image Settings")]
        public int Width
        {
            get { return m_width; }
            // Each change rebuilds the shown image, e.g. Width 32 with Height still 0 gives an
            // unscaled copy until Height is set too.
            set
            {
                // Constrain to non negative values
                m_width = Math.Max(0, value);
                RefreshImage();
            }
        }

        [IRCategory("Image Settings")]
        [IRDescription("Sets the height of the image displayed on the button")]
        [IRDisplayName("Image Height")]
        public int Height
        {
            get { return m_height; }
            set
            {
                // Constrain to non negative values
                m_height = Math.Max(0, value);
                RefreshImage();
            }
        }

        [IRCategory("Settings")]
        [IRDescription("Sets the text to display on the button")]
        [IRDisplayName("Button Text")]
        public string ButtonLabel
        {
            get { return m_buttonLabel; }
            set
            {
                m_buttonLabel = value;
                // Before the button exists the label is only stored, and CreateControl copies it
                // over later.
                if (m_button != null)
                {
                    m_button.Text = m_buttonLabel;
                }
            }
        }



        public override Control CreateControl()
        {
            m_button = new DevExpress.XtraEditors.SimpleButton();

            //Unique name for control
            m_button.Name = $"Control_{UniqueNameId.ToString()}";
            m_button.ImageLocation = DevExpress.XtraEditors.ImageLocation.TopCenter;

            m_button.Text = ButtonLabel;

            m_button.Click += m_button_Click;
            m_button.Enter += m_button_Enter;

            if (TextFont != null)
                m_button.Font = TextFont;

            // Runs after m_button is assigned, because RefreshImage returns early while the button
            // is null.
            RefreshImage();
            return m_button;
        }



        public override void OnTextFontChanged()
        {
            base.OnTextFontChanged();
            if (m_button != null)
            {
                if (TextFont != null)
                {
                    m_button.Font = TextFont;
                }
            }
        }

        public override void ResetLayoutItemData()
        {
            base.ResetLayoutItemData();
            // The caption is hidden because the button shows its own text.
            LayoutItem.TextVisible = false;


        }



        protected override void OnBoundContextChanged()
        {
            base.OnBoundContextChanged();
            // m_button is used directly, so this expects CreateControl to have run. Only an alert
            // widget context whose alert is closed changes the button, and it disables it.
            if (ContextCache.CurrentContext is IXLAVO.Integriti.DbObjects.Contexts.AlertWidgetContext ctx && ctx.Alert != null && ctx.Alert.State == IXLAVO.Integriti.DbObjects.Alert.Alert.AlertStates.Closed)
            {

                m_button.Enabled = false;
            }
        }

        void m_button_Enter(object sender, EventArgs e)
        {
            OnGotFocus();
        }

        void m_button_Click(object sender, EventArgs e)
        {
            OnButtonClick();
        }

        /// <summary>
        /// Empty in this class; subclasses override it to act on a click.
        /// </summary>
        protected virtual void OnButtonClick()
        {
        }

        private void RefreshImage()
        {
            // A source of 128x128 with Width 32 and Height 32 gives a new 32x32 bitmap, and with
            // either value 0 it gives a full-size clone. The old copy is disposed only after the
            // button holds the new one, so the button is never left showing a disposed image.
            if (m_button == null) return;
            var oldImage = m_scaledImage;
            m_scaledImage = null;
            if (m_bitmapImage != null)
            {
                if (Width != 0 && Height != 0)
                {
                    m_scaledImage = new Bitmap(m_bitmapImage, new Size(Width, Height));
                }
                else
                {
                    m_scaledImage = m_bitmapImage.Clone() as Bitmap;
                }
            }
            m_button.Image = m_scaledImage;

            if (oldImage != null)
                oldImage.Dispose();
        }
    }
}
