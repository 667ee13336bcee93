/*
 * Photo ID label element that hides Label from the property grid and from XML; LabelSpecified
 * returning false follows the XmlSerializer Specified convention for omitting it.
 */
using System.ComponentModel;
using System.Xml.Serialization;

using IXLAVO.Integriti.Design.Elements;

namespace IXLAVO.Integriti.Client.UI.Modules.PhotoID.Elements
{
    public class PhotoIDLabelElement : LabelElement
    {
        public PhotoIDLabelElement() : base()
        {}

        [Browsable(false)]
        public bool LabelSpecified { get { return false; } }

        [Browsable(false)]
        [XmlIgnore]
        public override string Label { get => base.Label; set => base.Label = value; }
    }
}
