using App.Schematics;
using IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements;
using Xunit;

namespace Security.Tests
{
    public class FormatDataDialogTests
    {
        [Fact]
        public void EditingAnAnimationFrameInTheDialogLeavesTheMapsFormatAlone()
        {
            var shape = new ShapeFormat { AnimationDuration1 = 500 };
            var label = new LabelFormat { AnimationDuration1 = 500 };
            var image = new ImageFormat { AnimationDuration1 = 500 };

            using (var dialog = new FormatDataDialog { DataSource = shape })
                ((ShapeFormat)dialog.DataSource).AnimationDuration1 = 900;
            using (var dialog = new FormatDataDialog { DataSource = label })
                ((LabelFormat)dialog.DataSource).AnimationDuration1 = 900;
            using (var dialog = new FormatDataDialog { DataSource = image })
                ((ImageFormat)dialog.DataSource).AnimationDuration1 = 900;

            Assert.Equal(500u, shape.AnimationDuration1);
            Assert.Equal(500u, label.AnimationDuration1);
            Assert.Equal(500u, image.AnimationDuration1);
        }
    }
}
