/*
 * Label details for a photo ID card. With no card context the display text is sent as typed; with
 * a context it is run as a format string against that context. Every change to the text triggers
 * RequestUpdate, which sends the result through OnElementFormatUpdate.
 */
using App.Schematics;
using IXLAVO.Util;
using IXLAVO.Util.FormatString;
using DesignTools;
using IXLAVO.Integriti.Design.Details;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Client.UI.Modules.PhotoID.Elements
{
    public class PhotoIDLabelDetails : PhotoIDElementDetails
    {
        private string m_displayText;

        public PhotoIDLabelDetails()
        {
        }

        [IRDisplayName("Display Text")]
        public string DisplayText
        {
            get { return m_displayText; }
            set
            {
                m_displayText = value;
                RequestUpdate();
            }
        }

        public override void RequestUpdate()
        {
            TextFormatArgs message = new TextFormatArgs();

            // With no context there is nothing to resolve the format string against, so the raw
            // text is sent.
            if (Context == null)
            {
                message.Text = DisplayText;
            }
            else
            {
                message.Text = ProcessFormatString();
            }

            OnElementFormatUpdate(message);
        }

        private string ProcessFormatString()
        {
            FormatStringConverter converter = new FormatStringConverter(Context, DisplayText);
            return converter.GetValue();
        }

        public override string ToString()
        {
            return DisplayText;
        }
    }
}
