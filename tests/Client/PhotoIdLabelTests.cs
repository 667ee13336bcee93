using IXLAVO.Integriti.Client.UI.Modules.PhotoID.Elements;
using IXLAVO.Integriti.Design.Elements;
using Xunit;

namespace Security.Tests
{
    public class PhotoIdLabelTests
    {
        [Fact]
        public void ACardLabelWithNoCardholderShowsItsFormatTextOnTheCardAndFollowsEdits()
        {
            var label = new LabelElement();
            var details = new PhotoIDLabelDetails();
            label.ElementDetails = details;

            details.DisplayText = "Visitor";
            Assert.Equal("Visitor", label.Label);

            details.DisplayText = "Contractor";
            Assert.Equal("Contractor", label.Label);
        }
    }
}
