using System;
using System.Drawing;
using System.Windows.Forms;
using IXLAVO.Integriti.Client.UI.Modules.PhotoID;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Edits a card design's properties (size, orientation, resolution, units, sides). After it
    /// closes, <see cref="Properties"/> holds the values with the card's width and height in the
    /// chosen units, turned for the orientation; <see cref="Cancelled"/> tells whether to use them.
    /// </summary>
    public class TemplatePropertiesForm : Form
    {
        private readonly PropertyGrid grid = new PropertyGrid();

        public TemplatePropertiesForm()
        {
            Text = TS.Translate("Card Properties");
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            Size = new Size(380, 360);

            var ok = new Button { Text = TS.Translate("OK"), DialogResult = DialogResult.OK, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            var cancel = new Button { Text = TS.Translate("Cancel"), DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            grid.Dock = DockStyle.Fill;
            grid.ToolbarVisible = false;
            grid.PropertyValueChanged += (s, e) => ApplyCardSize();
            Controls.Add(grid);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The edited properties.</summary>
        public TemplateProperties Properties { get; private set; } = new TemplateProperties();

        /// <summary>True unless the dialog was closed with OK.</summary>
        public bool Cancelled => DialogResult != DialogResult.OK;

        /// <summary>Shows the design's current properties.</summary>
        public void LoadDesignData(PhotoIDDesignData data)
        {
            Properties = new TemplateProperties
            {
                Orientation = data.Orientation,
                DPI = data.DPI,
                DoubleSided = data.DoubleSided,
                CardSize = data.CardSize,
                Units = data.Units,
                CardWidth = data.CustomCardWidth,
                CardHeight = data.CustomCardHeight
            };
            ApplyCardSize();
            grid.SelectedObject = Properties;
        }

        /// <summary>A standard card size sets the width and height; the orientation turns them.</summary>
        private void ApplyCardSize()
        {
            var p = Properties;
            if (p.CardSize != CardSizeType.Custom)
            {
                p.CardWidth = CardSizeConverter.GetCardWidth(p.CardSize, p.Units);
                p.CardHeight = CardSizeConverter.GetCardHeight(p.CardSize, p.Units);
            }
            if ((p.Orientation == CardOrientation.Portrait) != (p.CardHeight > p.CardWidth))
            {
                var width = p.CardWidth;
                p.CardWidth = p.CardHeight;
                p.CardHeight = width;
            }
            grid.Refresh();
        }
    }
}
